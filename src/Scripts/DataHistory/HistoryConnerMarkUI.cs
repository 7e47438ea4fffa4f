/*
 * Shows a corner mark icon picked from Sprites by a numeric string index, sized to the sprite and
 * scaled to 0.75.
 */
using WelvaVan;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HistoryConnerMarkUI : MonoBehaviour
{
    public List<Sprite> Sprites = new List<Sprite>();
    public Image icon;

    void Start()
    {
        
    }


    public void Init(string str)
    {
        // Non-numeric text or an index outside Sprites throws here.
        int id = int.Parse(str);
        Sprite currentIcon = Sprites[id];
        if (currentIcon != null)
        { 
            icon.sprite = currentIcon;
        }
        icon.SetNativeSize();
        icon.transform.DOScale(Vector3.one * 0.75f, 0f);
    }


    void Update()
    {
        
    }
}
