using System.Text;

/// <summary>
/// 标题里字体没有的 emoji 换成 TMP 表情图
/// </summary>
public static class EmojiManager
{
    public static string ReplaceEmojiFont(string str)
    {
        if (string.IsNullOrEmpty(str))
            return str;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < str.Length; i++)
        {
            if (char.IsSurrogatePair(str, i))
            {
                sb.Append("<sprite name=" + char.ConvertToUtf32(str, i).ToString("x") + ">");
                i++;
            }
            else
            {
                sb.Append(str[i]);
            }
        }
        return sb.ToString();
    }
}
