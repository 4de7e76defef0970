/*
 * Returns the MD5 of a string's UTF-8 bytes as 32 uppercase hex characters, with the dashes from
 * BitConverter removed.
 */
using System;
using System.Security.Cryptography;

public class MD5Tool
{
    public static string GetMD5(string str)
    {
        byte[] byteStr = System.Text.Encoding.UTF8.GetBytes(str);

        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] md5Bytes = md5.ComputeHash(byteStr);
        md5.Dispose();
       
        return BitConverter.ToString(md5Bytes).Replace("-", string.Empty);
    }
}
