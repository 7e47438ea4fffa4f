/*
 * Encrypts and decrypts strings with AES, using the UTF-8 bytes of the password as the key and the
 * fixed VIPARA constant as the IV, and carries ciphertext as an uppercase hex string. Encryption
 * streams the text through a writing CryptoStream and hex-encodes the bytes with ToHexString.
 * Decryption reverses this with StrToHexByte and a reading CryptoStream. The password must encode
 * to 16, 24 or 32 bytes, because the provider rejects other key sizes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class AESUtils
{

    /// <summary>
    /// 向量
    /// </summary>
    public const string VIPARA = "9769475569322011";


    /// <summary>
    /// 加密
    /// </summary>
    public static string AesEncryptor_Hex(string content, string password)
    {
        using (var AesCsp = new AesCryptoServiceProvider())
        {
            // The key length picks the AES variant: a 16-byte password gives AES-128, and a
            // 32-byte one gives AES-256.
            AesCsp.Key = Encoding.UTF8.GetBytes(password);
            AesCsp.IV = Encoding.UTF8.GetBytes(VIPARA);

            ICryptoTransform transformer = AesCsp.CreateEncryptor(AesCsp.Key, AesCsp.IV);
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, transformer, CryptoStreamMode.Write))
                {
                    using (StreamWriter sw = new StreamWriter(cs))
                    {
                        // Disposing the writer at the end of this block flushes and closes the
                        // CryptoStream, which writes the final padded block, so ToArray has to run
                        // after it.
                        sw.Write(content);
                    }
                    return ToHexString(ms.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// 获取密钥
    /// </summary>
    public static byte[] GetKey(string pwd)
    {
        //如果Key长度不够32为，则填零
        while (pwd.Length < 32) { pwd += "0"; }
        //防止溢出
        pwd = pwd.Substring(0, 32);
        //转换为byte[]数组
        return Encoding.UTF8.GetBytes(pwd);
    }


    /// <summary>
    /// 解密
    /// </summary>
    public static string AesDecryptor_Hex(string content, string password)
    {
        if (string.IsNullOrEmpty(content))
        {
            // Null or empty input returns null, not an empty string.
            return null;
        }
        byte[] realContent = StrToHexByte(content);
        using (var AesCsp = new AesCryptoServiceProvider())
        {
            AesCsp.Key = Encoding.UTF8.GetBytes(password);
            AesCsp.IV = Encoding.UTF8.GetBytes(VIPARA);

            ICryptoTransform transformer = AesCsp.CreateDecryptor(AesCsp.Key, AesCsp.IV);
            using (MemoryStream ms = new MemoryStream(realContent))
            {
                using (CryptoStream cs = new CryptoStream(ms, transformer, CryptoStreamMode.Read))
                {
                    using (StreamReader sr = new StreamReader(cs))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 十六进制字符串形式
    /// </summary>
    public static string ToHexString(byte[] bytes)
    {
        string hexString = string.Empty;
        if (bytes != null)
        {
            StringBuilder strB = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // X2 writes two uppercase digits per byte, so byte 10 becomes "0A" and the string
                // is twice as long as the array.
                strB.Append(bytes[i].ToString("X2"));
            }
            hexString = strB.ToString();
        }
        return hexString;
    }

    /// <summary>
    /// 转化十六进制
    /// </summary>
    public static byte[] StrToHexByte(string hexString)
    {
        // Spaces are stripped first, so "0A 1B" parses to the two bytes 0x0A and 0x1B.
        hexString = hexString.Replace(" ", "");
        if ((hexString.Length % 2) != 0)
            hexString += " ";
        byte[] returnBytes = new byte[hexString.Length / 2];
        for (int i = 0; i < returnBytes.Length; i++)
            returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16); //将文本字符串转换为数字再输出结果
        return returnBytes;
    }

}
