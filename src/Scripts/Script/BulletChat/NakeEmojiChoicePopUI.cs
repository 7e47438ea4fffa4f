/*
 * Fills the emoji panel with one button for each EmojiData in BulletChatSystem's emoji asset. It
 * passes a chosen emoji's sprite name to OnInputEmojiFinishCallBack, which the input bar turns
 * into a sprite tag.
 */
using UnityEngine;
using UnityEngine.UI;


public class NakeEmojiChoicePopUI : MonoBehaviour
{
    public GameObject EmojiBtnPrefab;
    public Transform EmojiParent;
    public SwitchEmojCallBack SwitchEmojCallBack;
    public OnInputEmojiFinishCallBack OnInputEmojiFinishCallBack;
    void Start()
    {

        Init();
        SwitchEmojCallBack += OnSwitchEmojCallBack;
    }
    private void OnDestroy()
    {
        SwitchEmojCallBack -= OnSwitchEmojCallBack;
    }
    public void Init()
    {
        for (int i = 0; i < BulletChatSystem.Instance.EmojiAsset.EmojiDataList.Count; i++)
        {
            GameObject emojiBtn = Instantiate(EmojiBtnPrefab);
            emojiBtn.SetActive(true);
            emojiBtn.transform.SetParent(EmojiParent);
            emojiBtn.transform.localRotation = Quaternion.identity;
            emojiBtn.transform.localScale = Vector3.one*1.25f;
            // The GetComponent result is used without a check, so the prefab must carry a
            // NakeEmojiItem.
            emojiBtn.GetComponent<NakeEmojiItem>().Init(BulletChatSystem.Instance.EmojiAsset.EmojiDataList[i]);
        }
    }

    private void OnSwitchEmojCallBack(EmojiData emojiData)
    {
        Debug.Log("=====表情切换======" + emojiData.SpriteName);
        // Without a subscriber, the choice is only logged.
        if (OnInputEmojiFinishCallBack != null)
        {
            OnInputEmojiFinishCallBack(emojiData.SpriteName);
        }
    }
}
