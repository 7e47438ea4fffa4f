/*
 * Computes the MD5 digest of a string's UTF-8 bytes and returns it as 32 lowercase hex characters,
 * two per byte with the high nibble first.
 */
using System.Security.Cryptography;
using System.Text;


public class MD5Utils
{
    /// <summary>
    /// Maps each nibble value from 0 to 15 to its lowercase hex digit.
    /// </summary>
    public static char[] md5CharArr = new char[]{
        '0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
        'a', 'b', 'c', 'd', 'e', 'f',
    };

    public static string GenerateMD5(string content)
    {

        using MD5 md5 = new MD5CryptoServiceProvider();
        byte[] bytes_md5_in = Encoding.UTF8.GetBytes(content);
        byte[] bytes_md5_out = md5.ComputeHash(bytes_md5_in);
        return BufferToHex(bytes_md5_out);
    }

    private static string BufferToHex(byte[] buffer)
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < buffer.Length; ++i)
        {
            AppendHexPair(buffer[i], stringBuilder);
        }
        return stringBuilder.ToString();
    }

    private static void AppendHexPair(byte bt, StringBuilder stringBuilder)
    {
        // For byte 0xA7, the high nibble (0xA7 & 0xF0) >> 4 is 10, giving 'a', and the low nibble
        // 0xA7 & 0xF is 7, giving '7', so "a7" is appended.
        char c1 = md5CharArr[(bt & 0xF0) >> 4];
        char c0 = md5CharArr[bt & 0xF];
        stringBuilder.Append(c1);
        stringBuilder.Append(c0);
    }
}
