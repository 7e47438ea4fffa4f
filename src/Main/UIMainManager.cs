/*
 * Switches the main menu between its panels by their index in uiobjlist, and drives per-frame
 * status tips. Each Show* method keeps entry 0 active but moves it far off to -50000. It then
 * deactivates every other entry from 1 upward, activates only its own index and updates
 * MainMenuOpened; ShowMainMenuCanvas reverses this by moving entry 0 back and hiding the rest.
 * Update runs three timers: the exit-tip countdown set by OnExitBtnClick, and two 2-second polls
 * for the network and login tips. The list order must match the indices each method uses; a method
 * whose index is beyond the list's end activates nothing.
 */
using System;
using System.Collections.Generic;
using ZENNETO.StanderMobile.Utilites;
using SydeviaSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelvaVan;
using DG.Tweening;
using SydeviaSDK.Network;
using Newtonsoft.Json;

public class UIMainManager : MonoBehaviour
{
    public ProductCenterManager productCenterManager;
    public Button leaderboardBtn;
    public Button searchBtn;
    public Button collectionBtn;
    public Button infoBtn;
    public Button exitBtn;
    /// <summary>
    /// Panels in a fixed order: entry 0 is the main menu, which the Show* methods move away instead
    /// of deactivating, and entries 2, 3, 4, 5, 6, 8 and 10 are the panels those methods activate.
    /// </summary>
    public List<GameObject> uiobjlist;
    public GameObject tipexit;
    public GameObject tipnetwork;
    public GameObject tiplogin;
    /// <summary>
    /// Seconds left in which a second exit press quits; Update counts it down and hides tipexit
    /// once it is at or below zero.
    /// </summary>
    private float exitAppTime = 0;
    private bool _mainMenuOpened = false;
    public bool MainMenuOpened => _mainMenuOpened;
    private void Start()
    {
        // Only when the SDK's default model name contains this string is the back button's single
        // click routed to the exit handler; otherwise this class does not subscribe to it.
        if (Singleton<SDKGlobalManager>.Instance.sdkDefaultModel.ToString().Contains("Pico"))
        {
            Singleton<SDKGlobalManager>.Instance.BackSingleClickEvent += OnExitBtnClick;
        }

        this.leaderboardBtn.onClick.AddListener(ShowLeaderboardUI);
        this.searchBtn.onClick.AddListener(ShowSearchUI);
        this.collectionBtn.onClick.AddListener(ShowHistoryUI);
        this.infoBtn.onClick.AddListener(ShowAPPCenterUI);
        // Entry 0 is made active at start so the main menu shows first; the network tip starts
        // hidden until the first 2-second poll in Update.
        uiobjlist[0].gameObject.SetActive(true);
        tipnetwork.SetActive(false);
    }

    public void ShowMainMenuCanvas()
    {
        for (int i = 0; i < uiobjlist.Count; i++)
        {
            if (i == 0)
            {
                // Entry 0 is brought back from its far-off position rather than activated, since
                // the Show* methods only moved it and left it active.
                uiobjlist[i].transform.localPosition = new Vector3(-50, -50, 0);
                _mainMenuOpened = true;
            }
            else
            {
                uiobjlist[i].SetActive(false);
            }
        }

        // The null check lets this run when no product center is assigned.
        if (productCenterManager != null)
        {
            productCenterManager.SetDisable();
        }
    }

    /// <summary>
    /// Unlike the Show* methods, this deactivates entry 0 too, and a later Show* call only moves
    /// it; within this class only Start activates it again.
    /// </summary>
    public void HideAllUI()
    {
        for (int i = 0; i < uiobjlist.Count; i++)
        {
            uiobjlist[i].SetActive(false);
        }
    }

    public void ShowSearchUI()
    {
        // Moving the main menu to -50000 on every axis takes it out of view while keeping it
        // active; the loop starts at 1 so entry 0 is not deactivated.
        uiobjlist[0].transform.position = Vector3.one * -50000;
        for (int i = 1; i < uiobjlist.Count; i++)
        {
            // Only index 8 is shown, and activeSelf is checked so an already open panel is not
            // re-activated; every other entry from 1 up is turned off.
            if (i == 8)
            {
                if (uiobjlist[i].activeSelf == false)
                {
                    uiobjlist[i].SetActive(true);
                }

                _mainMenuOpened = false;
            }
            else
            {
                uiobjlist[i].SetActive(false);
            }
        }
    }

    public void ShowAllAppsUI()
    {
        uiobjlist[0].transform.position = Vector3.one * -50000;
        for (int i = 1; i < uiobjlist.Count; i++)
        {
            if (i == 10)
            {
                if (uiobjlist[i].activeSelf == false)
                {
                    uiobjlist[i].SetActive(true);
                }

                _mainMenuOpened = false;
            }
            else
            {
                uiobjlist[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reads entry 8 directly, so it throws if uiobjlist holds fewer than nine entries.
    /// </summary>
    public bool GetSearchUIEnable()
    {
        return uiobjlist[8].gameObject.activeSelf;
    }

    public void ShowHistoryUI()
    {
        uiobjlist[0].transform.position = Vector3.one * -50000;
        for (int i = 1; i < uiobjlist.Count; i++)
        {
            if (i == 2)
            {
                if (uiobjlist[i].activeSelf == false)
                {
                    uiobjlist[i].SetActive(true);
                }

                _mainMenuOpened = false;
            }
            else
            {
                uiobjlist[i].SetActive(false);
            }
        }
    }

    public void ShowLeaderboardUI()
    {
        uiobjlist[0].transform.position = Vector3.one * -50000;
        for (int i = 1; i < uiobjlist.Count; i++)
        {
            if (i == 3)
            {
                if (uiobjlist[i].activeSelf == false)
                {
                    uiobjlist[i].SetActive(true);
                }

                _mainMenuOpened = false;
            }
            else
            {
                uiobjlist[i].SetActive(false);
            }
        }
    }

    public void ShowUserCenterUI()
    {
        uiobjlist[0].transform.position = Vector3.one * -50000;
        for (int i = 1; i < uiobjlist.Count; i++)
        {
            if (i == 4)
            {
                if (uiobjlist[i].activeSelf == false)
                {
                    uiobjlist[i].SetActive(true);
                }

                _mainMenuOpened = false;
            }
            else
            {
                uiobjlist[i].SetActive(false);
            }
        }
    }

    //显示应用中心
    public void ShowAPPCenterUI()
    {
        uiobjlist[0].transform.position = Vector3.one * -50000;
        for (int i = 1; i < uiobjlist.Count; i++)
        {
            if (i == 5)
            {
                if (uiobjlist[i].activeSelf == false)
                {
                    uiobjlist[i].SetActive(true);
                }

                _mainMenuOpened = false;
            }
            else
            {
                uiobjlist[i].SetActive(false);
            }
        }
    }

    public void ShowUserLoginUI()
    {
        uiobjlist[0].transform.localPosition = Vector3.one * -50000;
        for (int i = 1; i < uiobjlist.Count; i++)
        {
            if (i == 6)
            {
                if (uiobjlist[i].activeSelf == false)
                {
                    uiobjlist[i].SetActive(true);
                }

                _mainMenuOpened = false;
            }
            else
            {
                uiobjlist[i].SetActive(false);
            }
        }
    }


    public void ShowProductListUI()
    {
        // Acts only in scenes whose names start with "PlayScene": there it hides the main menu and
        // every other panel, leaving none shown; elsewhere the call does nothing.
        if (SceneManager.GetActiveScene().name.StartsWith("PlayScene"))
        {
            uiobjlist[0].transform.localPosition = Vector3.one * -50000;
            _mainMenuOpened = false;
            for (int i = 1; i < uiobjlist.Count; i++)
            {
                uiobjlist[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Moves this whole object, not just entry 0, out of view; ReSetMainUIPosition brings it back.
    /// </summary>
    public void SetMainUIPosition()
    {
        transform.position = Vector3.one * -50000;
        _mainMenuOpened = false;
    }
    public void ReSetMainUIPosition()
    {
        // Places the whole UI at this fixed world position; the Btn_Reset child is then hidden
        // inside any PlayScene* scene and shown elsewhere.
        transform.position = new Vector3(0, 0.15f, 6);
        _mainMenuOpened = true;
        GameObject resetBtn = transform.Find("Btn_Reset").gameObject;
        if (SceneManager.GetActiveScene().name.StartsWith("PlayScene"))
        {
            if (resetBtn != null)
            {
                resetBtn.SetActive(false);
            }
        }
        else
        {
            if (resetBtn != null)
            {
                resetBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Runs the exit countdown and both 2-second polls every frame; tipexit is set inactive on each
    /// frame in which the countdown is at or below zero.
    /// </summary>
    private void Update()
    {
        if (exitAppTime > 0)
        {
            exitAppTime -= Time.deltaTime;
        }
        else
        {
            tipexit.SetActive(false);
        }

        CheckNetworkStatus();
        CheckLoginStatus();
    }

    void exep_Exited(object sender, System.EventArgs e)
    {
        Debug.LogError("Robin---> CloseMainWindow");
    }

    public void OnExitBtnClick()
    {
        // Presses in any scene whose name does not contain MainScene are ignored, so the exit
        // prompt never appears there.
        if (!SceneManager.GetActiveScene().name.Contains("MainScene"))
        {
            return;
        }

        // Double press to quit: the first press starts a 2-second window and shows tipexit, and a
        // second press while the window is open and the tip is visible calls OnAppQuit. Example:
        // presses at 0 s and 1.5 s quit; presses at 0 s and 2.5 s only restart the window.
        if (exitAppTime > 0 && tipexit.activeSelf)
        {
            Singleton<Global>.Instance.OnAppQuit();
        }

        exitAppTime = 2f;
        tipexit.SetActive(true);
    }
    
    private float checkNetworkTime = 0f;
    private void CheckNetworkStatus()
    {
        // Time accumulates across frames and the check runs once it reaches 2 seconds, then
        // restarts from zero. At 60 frames per second that is about every 120 frames, so the
        // network tip can lag a connection change by up to 2 seconds.
        checkNetworkTime += Time.deltaTime;
        if (checkNetworkTime >= 2f)
        {
            checkNetworkTime = 0f;
            var currNetworkType = Singleton<Global>.Instance.NetWorkType;
            if (currNetworkType == NetWorkSingleType.NWST_None)
            {
                tipnetwork.SetActive(true);
            }
            else
            {
                tipnetwork.SetActive(false);
            }
        }
    }

    private float checkLoginTime = 0f;

    private void CheckLoginStatus()
    {
        checkLoginTime += Time.deltaTime;
        if (checkLoginTime >= 2f)
        {
            checkLoginTime = 0f;
            // This method never shows the login tip. A tiplogin shown elsewhere is hidden at the
            // next 2-second mark, which can come anywhere from one frame to 2 seconds later,
            // because this timer is not reset when the tip appears.
            if (tiplogin.activeSelf)
            {
                tiplogin.SetActive(false);
            }
        }
    }
}
