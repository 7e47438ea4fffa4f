/*
 * Asset holding the ordered emoji list; AddEmoji appends without checking for duplicate IDs, and
 * list order sets the picker's button order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EmojiData
{
    public string ID;
    public string SpriteName;
}
public class EmojiAsset : ScriptableObject
{ 
    public List<EmojiData> EmojiDataList=new List<EmojiData>();



    public void AddEmoji(string id,string name)
    {
        EmojiData emojiData=new EmojiData();
        emojiData.ID=id;
        emojiData.SpriteName=name;
        EmojiDataList.Add(emojiData);
    }
}
