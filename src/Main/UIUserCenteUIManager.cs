/*
 * Drives the user-center screen: three toggles choose which of the info, history and favorites
 * panels is shown, a head-portrait panel swaps places with the close button, and logout or close
 * hand control back to UIMainManager.
 */
using System.Collections;
using System.Collections.Generic;
using ZENNETO.StanderMobile.Utilites;
using UnityEngine;
using UnityEngine.UI;

public class UIUserCenteUIManager : MonoBehaviour
{

	public Toggle userinfoToggle, historyToggle, favoriteToggle;
	public Button closeButton;
	public GameObject userinfoPanel, historyPanel, favoritePaenl;

	[Header("头像")] public Button headportraitButton,backButton;
	public GameObject headportraitPanel;

	public Button btnLogout;

	void OnEnable()
	{
		 StartCoroutine(InitUI());

	}

	IEnumerator InitUI()
	{
		// Waits one frame, then forces the info tab on, so each enable opens on user info with the
		// avatar panel hidden.
		yield return null;
		userinfoToggle.isOn = true;
		userinfoPanel.SetActive(userinfoToggle.isOn);
		headportraitPanel.SetActive(false);
		ShowOrHideUI(true);
	}

	void Start()
	{
		userinfoToggle.onValueChanged.AddListener(ShowOrHideUI);
		historyToggle.onValueChanged.AddListener(ShowOrHideUI);
		favoriteToggle.onValueChanged.AddListener(ShowOrHideUI);
		btnLogout.onClick.AddListener(OnLogoutHandler);
		closeButton.GetComponent<Button>().onClick.AddListener(OnExitClick);
		headportraitButton.onClick.AddListener(() => {
			headportraitPanel.SetActive(true);
			closeButton.gameObject.SetActive(false);
		});
		backButton.onClick.AddListener(() => {
			headportraitPanel.SetActive(false);
			closeButton.gameObject.SetActive(true);
		});
	}

	void OnLogoutHandler()
	{
		// Clears the stored login by passing an empty string; the panel deactivates only if a
		// UIMainManager is found.
		Singleton<EPGLoginManager>.Instance.UpdateUserLoginInfo("");

		UIMainManager uimainManager = FindObjectOfType<UIMainManager>();
		if (uimainManager != null)
		{
			uimainManager.ShowUserLoginUI();
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The argument is ignored: each toggle change re-reads all three toggles and also closes the
	/// avatar panel.
	/// </summary>
	void ShowOrHideUI(bool bol)
	{
		headportraitPanel.SetActive(false);
		closeButton.gameObject.SetActive(true);
		userinfoPanel.SetActive(userinfoToggle.isOn);
		historyPanel.SetActive(historyToggle.isOn);
		favoritePaenl.SetActive(favoriteToggle.isOn);


	}

	#region Click

	void OnExitClick()
	{
		// Searches only the hierarchy root, whereas logout searches the whole scene.
		UIMainManager uimainManager = transform.root.GetComponent<UIMainManager>();
		if (uimainManager)
		{
			uimainManager.ShowMainMenuCanvas();
		}
	}

	#endregion

}
