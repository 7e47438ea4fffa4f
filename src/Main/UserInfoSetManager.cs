/*
 * Edits the user's avatar, nickname and sex, and saves them. Avatars load from Resources and are
 * shown six at a time on the child toggles; the chosen index is held in tempvivid until
 * submission. On enable the data is taken from Global, the page is redrawn and, after a 0.2-second
 * wait, the fields are filled. Submitting writes the fields back to Global and saves them as JSON
 * through AndroidInterface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using ZENNETO.StanderMobile.AndroidInterface;
using ZENNETO.StanderMobile.Utilites;

public class UserInfoSetManager : MonoBehaviour
{
    string sex = "男";

	int eachpagecount = 6;
	
	
	public UserInfoData curretnUserInfo;


	Sprite[] headImagelist;
	Toggle[] headportraitTogglelist;
	public Transform headportraitToggleParent;
	public Image headportraitImage;

	public InputField nicknameInput;
	public Toggle manToggle, femaleToggle;

	public Button submissionButton;
	public Button previousPageBtn, nextPageBtn;

	int currentpage=0,pagecount;

	int tempvivid;

	void Awake()
	{
		headImagelist = Resources.LoadAll<Sprite>("Images/headportrait");
		headportraitTogglelist = headportraitToggleParent.GetComponentsInChildren<Toggle>();
		// Rounds up so a partial last page counts: 14 avatars give 3 pages, and the last page
		// shows 2 toggles and hides the rest.
		pagecount = (int)Math.Ceiling(headImagelist.Length / (float)eachpagecount);

	}

	void OnEnable()
	{
		curretnUserInfo = Singleton<Global>.Instance.UserInfoData;
		// If vivid is not a number, TryParse leaves tempvivid at 0, so the first avatar is marked
		// selected.
		int.TryParse(curretnUserInfo.vivid, out tempvivid);
		StartCoroutine(RefreshUserinfo());
		ShowHeadportraitPageClick(0);
	}

	void Start()
	{
		// The listeners ignore the new value, so sex takes the string of whichever toggle changed
		// last, including a change to off.
		manToggle.onValueChanged.AddListener((bool bol) => {
			sex = "男";
		});

		femaleToggle.onValueChanged.AddListener((bool bol) => {
			sex = "女";
		});
		submissionButton.onClick.AddListener(UpdateSaveUserInfo);

		previousPageBtn.onClick.AddListener(() => {
			ShowHeadportraitPageClick(-1);
		});

		nextPageBtn.onClick.AddListener(() => {
			ShowHeadportraitPageClick(1);
		});
	}

	void ShowHeadportraitPageClick(int number)
	{
		currentpage += number;

		// The page index wraps: next from the last page returns to 0, and previous from 0 goes to
		// the last page. With no avatars the page stays 0 and every toggle is hidden.
		if (currentpage >= pagecount)
		{
			currentpage = 0;
		}else if (currentpage < 0)
		{
			currentpage = pagecount - 1;
		}

		for (int i = 0; i < headportraitTogglelist.Length; i++)
		{
			Toggle toggle = headportraitTogglelist[i];
			try
			{
				int getindex = currentpage * eachpagecount + i;

				if (getindex < headImagelist.Length)
				{
					toggle.gameObject.name = getindex.ToString();
					toggle.transform.GetChild(0).GetComponent<Image>().sprite = headImagelist[getindex];
					// Old listeners are removed before the new one is added, so a toggle reused on
					// another page reports only its current avatar index.
					toggle.onValueChanged.RemoveAllListeners();
					toggle.onValueChanged.AddListener((bool bol) => {
						
						if (bol)
						{
							tempvivid = getindex;
							headportraitImage.sprite = headImagelist[tempvivid];
						}
					});
					if (tempvivid == getindex)
					{
						toggle.isOn = true;
					}

					toggle.gameObject.SetActive(true);
				}
				else
				{
					toggle.gameObject.SetActive(false);
				}
			}
			catch (Exception)
			{
				toggle.gameObject.SetActive(false);
			}
		}


	}

	IEnumerator RefreshUserinfo()
	{
		yield return new WaitForSeconds(.2f);
		if(int.TryParse(curretnUserInfo.vivid,out tempvivid))
		{

			headportraitImage.sprite = headImagelist[tempvivid];
		}
		nicknameInput.text = curretnUserInfo.Nickname;
		Debug.Log(" 刷新 Ui上用户信息   " + curretnUserInfo.sex);
		// Any sex value other than the one set by the man toggle turns the female toggle on.
		if (curretnUserInfo.sex == "男")
		{
			manToggle.isOn = true;
		}else
		{
			femaleToggle.isOn = true;
		}
	}

	void UpdateSaveUserInfo()
	{
		Singleton<Global>.Instance.UserInfoData.Nickname = nicknameInput.text;
		Singleton<Global>.Instance.UserInfoData.sex = sex;
		Singleton<Global>.Instance.UserInfoData.vivid = tempvivid.ToString();

        Singleton<AndroidInterface>.Instance.SaveString(PlayerPrefsKeys.ZJUserInfo.ToString(), JsonMapper.ToJson(Singleton<Global>.Instance.UserInfoData));
    }

}
