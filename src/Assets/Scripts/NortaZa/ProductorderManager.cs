/*
 * Requests the product list each time the object is enabled, and pages a fixed set of item
 * objects. Paging wraps the page index at both ends and shows the position as "current/total" in
 * the page label.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using SydeviaSDK.Network;
using WelvaVan;
using ZENNETO.StanderMobile.Utilites;

public class ProductorderManager : MonoBehaviour {

    
    public Button previousPageBtn;
    public Button nextPageBtn;
    public Text pagetext;
    /// <summary>
    /// The number of item objects updated on each page turn; the loop reads this many entries from
    /// vodItemList.
    /// </summary>
    int eachpagecount = 4;


    
    GameObject[] vodItemList;
    
    int currentpage;
    int pagecount;

    

    private void OnEnable() {
        Singleton<APIHelper>.Instance.QueryProductsList(QueryProductsCallback);
    }

    private void Start() {
        
    }

    
    private void QueryProductsCallback(bool success, string error, object data, HttpHelperRequest request, HttpHelperResponse response) {
    }

    /// <summary>
    /// Adds number to the page index and wraps it. With pagecount 3, going +1 from page 2 gives 0,
    /// and going -1 from page 0 gives 2; the label then reads "1/3" or "3/3".
    /// </summary>
    void FavoritePageClick(int number) {
        currentpage += number;
        if (currentpage >= pagecount) {
            currentpage = 0;
        } else if (currentpage < 0) {
            currentpage = pagecount - 1;
        }

        for (int i = 0; i < eachpagecount; i++) {
            GameObject item = vodItemList[i];
            RawImage pic = item.transform.Find("Background/Image_Video").GetComponent<RawImage>();
            try {
                if (currentpage != 0) {
                }
                // Clearing the listeners first stops handlers from stacking up across page turns.
                // If the Button lookup throws, the catch hides that item.
                item.GetComponent<Button>().onClick.RemoveAllListeners();
                item.GetComponent<Button>().onClick.AddListener(() => {
                    Debug.Log("");
                });
                item.SetActive(true);
            } catch (Exception) {
                item.SetActive(false);
            }
        }
        this.pagetext.text = (currentpage + 1).ToString() + "/" + pagecount.ToString();
    }
}
