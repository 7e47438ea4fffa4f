/*
 * One emoji button for the NakeEmojiChoicePopUI picker: Init sets its sprite from
 * BulletChatSystem's EmojiDic, and a click passes the EmojiData to the popup's SwitchEmojCallBack.
 */
using UnityEngine;
using UnityEngine.UI;


public class NakeEmojiItem : MonoBehaviour
{
    private Button EmojBtn;
    private NakeEmojiChoicePopUI NakeEmojChoicePopUI;
    private EmojiData emojiData;
    public Image EmojiImg;
    void Start()
    {
        EmojBtn = GetComponent<Button>();
        EmojBtn.onClick.AddListener(OnEmojBtnClick);
        // Found once at Start; with no such popup, clicks are ignored.
        NakeEmojChoicePopUI = FindObjectOfType<NakeEmojiChoicePopUI>();
    }
    private void OnDestroy()
    {
        EmojBtn.onClick.RemoveListener(OnEmojBtnClick);
    }

    public void Init(EmojiData emojiData)
    {
        this.emojiData = emojiData;
        Sprite emojSprite = null;
        // Lookup is by EmojiData reference; when no sprite is found the image keeps the prefab's
        // sprite.
        if (BulletChatSystem.Instance.EmojiDic.TryGetValue(emojiData, out emojSprite))
        {
            EmojiImg.sprite = emojSprite;
        }
    }
    private void OnEmojBtnClick()
    {
        if (NakeEmojChoicePopUI != null)
        {
            if (NakeEmojChoicePopUI.SwitchEmojCallBack != null)
            {
                NakeEmojChoicePopUI.SwitchEmojCallBack.Invoke(emojiData);
            }
        }
    }
}
