/*
 * A clickable tile for one variety-show entry. InitData fills the title and tip text and, when
 * present, the description, then loads the picture from picUrl asynchronously into both raw
 * images. OnSelected (or StartAnim) tweens the tile up to bigSize, hides the mask, shows the play
 * button and recolours the texts. StopAnim reverses each of those changes, so the owner can reset
 * a tile with StopAnim and highlight one with StartAnim in any order.
 */
using DG.Tweening;
using Mirevik;
using LitJson;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ThumbImages = Grit.Core.ThumbImages;
using WelvaVan;
using ZENNETO.StanderMobile.Utilites;
namespace Mirevik
{
    public class VarietyVideoThumbItem : MonoBehaviour, IPointerClickHandler
    {
        public TextMeshProUGUI titleTxt;
        public TextMeshProUGUI tipTxt;
        public TextMeshProUGUI descTxt;
        public RawImage img1;
        public RawImage img2;
        /// <summary>
        /// Reset to zero on each InitData and incremented once per completed image callback.
        /// </summary>
        private int loadedCnt = 0;
        /// <summary>
        /// Scale targets for the 0.2 s DOScale tweens: bigSize when selected, smallSize when
        /// restored.
        /// </summary>
        public float bigSize = 1.26f;
        public float smallSize = 1f;
        public Color greenColor = new Color(56 / 255.000f, 02 / 255.000f, 250 / 255.000f);
        public Color whiteColor = new Color(56 / 255.000f, 02 / 255.000f, 250 / 255.000f);
        public GameObject mask;
        public Button playBtn;

        SitcomsList data;


        public void InitData(SitcomsList data)
        {
            this.data = data;
            titleTxt.text = data.vodDate;


            tipTxt.text = data.vodName;
            // A null desc leaves descTxt unchanged, so a reused tile keeps its previous
            // description.
            if (data.desc != null)
                descTxt.text = data.desc;

            loadedCnt = 0;
            // Both images stay hidden until a texture arrives, so no empty or stale image shows
            // while loading.
            img1.gameObject.SetActive(false);
            img2.gameObject.SetActive(false);
            ThumbImages.GetImg(data.picUrl, (tex, url) =>
            {
                // The callback can arrive after the tile is destroyed; Unity's overloaded == makes
                // a destroyed component equal null, so this return keeps it from touching
                // destroyed objects.
                if (this == null || gameObject == null) return;
                loadedCnt++;
                img1.gameObject.SetActive(true);
                img2.gameObject.SetActive(true);
                img1.texture = tex;
                img2.texture = tex;
            });
        }
        public void OnPointerClick(PointerEventData eventData)
        {

            OnSelected();
        }
        public void OnSelected()
        {
            transform.DOScale(bigSize, 0.2f);
            // Making the tile the last sibling draws it after its siblings, so the enlarged tile
            // renders above its neighbours.
            transform.SetSiblingIndex(transform.parent.childCount - 1);
            mask.SetActive(false);
            playBtn.gameObject.SetActive(true);
            titleTxt.color = greenColor;
            tipTxt.color = greenColor;



        }

        public void StopAnim()
        {
            // 恢复原状
            transform.DOScale(smallSize, 0.2f);
            mask.SetActive(true);
            playBtn.gameObject.SetActive(false);
            titleTxt.color = whiteColor;
            tipTxt.color = whiteColor;
            StopAllCoroutines();
        }
        public void StartAnim()
        {
            OnSelected();
        }
    }
}
