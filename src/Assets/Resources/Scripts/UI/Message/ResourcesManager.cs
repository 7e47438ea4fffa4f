/*
 * Loads the message box prefabs and several images from Resources when Unity calls Awake on the
 * singleton, then holds them in public fields that other code reads through the shared instance.
 * The fields are hidden in the Inspector because they are filled at runtime, not set in the
 * editor.
 */
using ZENNETO.StanderMobile.Utilites;
using System;
using UnityEngine;

public class ResourcesManager : Singleton<ResourcesManager>
{
    [HideInInspector]
    public GameObject messageBoxCanvas;
    [HideInInspector]
    public GameObject noBtnBox;
    [HideInInspector]
    public GameObject oneBtnBox;
    [HideInInspector]
    public GameObject twoBtnBox;

    [HideInInspector]
    public Texture noitem;
    [HideInInspector]
    public Sprite collect;
    [HideInInspector]
    public Sprite nocollect;
    [HideInInspector]
    public Texture like;
    [HideInInspector]
    public Texture nolike;
    [HideInInspector]
    public Texture notfound;
    [HideInInspector]
    public TextAsset playMarkGif;


    public void Awake()
    {
        try
        {
            // Resources.Load returns null instead of throwing when no asset matches the path or
            // type, so a wrong path leaves that field null rather than failing here.
            messageBoxCanvas = Resources.Load<GameObject>("Prefabs/Box/MessageBoxCanvas");
            noBtnBox = Resources.Load<GameObject>("Prefabs/Box/NoButtonBox");
            oneBtnBox = Resources.Load<GameObject>("Prefabs/Box/OneButtonBox");
            twoBtnBox = Resources.Load<GameObject>("Prefabs/Box/TwoButtonBox");

            notfound = Resources.Load<Texture2D>("Images/notfound");
            collect = Resources.Load<Sprite>("Images/shoucanged");
            nocollect = Resources.Load<Sprite>("Images/shoucangUn");
            Debug.Log("--------------************************");
        }
        catch (Exception)
        {

            throw;
        }
    }
}
