/*
 * One emoji button: Init shows the sprite for its EmojiData, and a click hands that EmojiData to
 * the EmojChoicePopUI found at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmojItem : MonoBehaviour
{
    private Button EmojBtn;
    private EmojChoicePopUI EmojChoicePopUI;
    private EmojiData emojiData;
    public Image EmojiImg;
    void Start()
    {
        EmojBtn = GetComponent<Button>();
        EmojBtn.onClick.AddListener(OnEmojBtnClick);
        EmojChoicePopUI = FindObjectOfType<EmojChoicePopUI>();
    }
    private void OnDestroy()
    {
        EmojBtn.onClick.RemoveListener(OnEmojBtnClick);
    }

    public void Init(EmojiData emojiData)
    {
        this.emojiData = emojiData;
        Sprite emojSprite = null;
        // EmojiData does not override equality, so the lookup matches by reference and needs the
        // same instance that keys EmojiDic; on a miss the prefab's sprite stays.
        if (BulletChatSystem.Instance.EmojiDic.TryGetValue(emojiData, out emojSprite))
        {
            EmojiImg.sprite = emojSprite;
        }
    }
    private void OnEmojBtnClick()
    {
        if (EmojChoicePopUI != null)
        {
            if (EmojChoicePopUI.SwitchEmojCallBack != null)
            {
                EmojChoicePopUI.SwitchEmojCallBack.Invoke(emojiData);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
