/*
 * Builds the emoji picker: Init makes one button per entry in the shared EmojiAsset list, and each
 * button's click invokes SwitchEmojCallBack, which Start wires to a handler that forwards the
 * entry's sprite name to OnInputEmojiFinishCallBack. Whoever owns the popup must assign
 * OnInputEmojiFinishCallBack to receive picks; otherwise clicks are only logged.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void SwitchEmojCallBack(EmojiData emojiData);
public delegate void OnInputEmojiFinishCallBack(string emojiSpriteName);

public class EmojChoicePopUI : MonoBehaviour
{
    public GameObject EmojiBtnPrefab;
    public Transform EmojiParent;
    public SwitchEmojCallBack SwitchEmojCallBack;
    public OnInputEmojiFinishCallBack OnInputEmojiFinishCallBack;
    void Start()
    {
        SwitchEmojCallBack += OnSwitchEmojCallBack;
        Init();
    }
    private void OnDestroy()
    {
        SwitchEmojCallBack -= OnSwitchEmojCallBack;
    }

    public void Init()
    {
        for (int i = 0; i < BulletChatSystem.Instance.EmojiAsset.EmojiDataList.Count; i++)
        {
            // Start already runs Init, so calling it again adds a second set of buttons.
            GameObject emojiBtn = Instantiate(EmojiBtnPrefab);
            emojiBtn.SetActive(true);
            emojiBtn.transform.SetParent(EmojiParent);
            emojiBtn.transform.localPosition = Vector3.zero;
            emojiBtn.transform.localRotation = Quaternion.identity;
            emojiBtn.transform.localScale = Vector3.one;
            emojiBtn.GetComponent<EmojItem>().Init(BulletChatSystem.Instance.EmojiAsset.EmojiDataList[i]);
        }
    }

    private void OnSwitchEmojCallBack(EmojiData emojiData)
    {
        Debug.Log("=====表情切换======" + emojiData.SpriteName);
        if (OnInputEmojiFinishCallBack != null)
        {
            OnInputEmojiFinishCallBack(emojiData.SpriteName);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
