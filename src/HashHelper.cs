/*
 * Hashes a file's contents with MD5, CRC32 or SHA1 and returns the digest as lowercase hex, two
 * characters per byte. Each method reads the file through a read-only stream that is closed on
 * exit, and returns an empty string when the file does not exist.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class HashHelper
{
    /// <summary>
    /// 计算指定文件的哈希码
    /// 使用MD5加密
    /// </summary>
    /// <param name="fileName">指定的文件</param>
    /// <returns></returns>
    public static string ComputeMD5(string fileName)
    {
        string hashCode = string.Empty;

        // A missing file gives an empty string rather than an exception, but errors while opening
        // or reading still throw.
        if (File.Exists(fileName))
        {
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                MD5 md5 = MD5.Create();

                byte[] hashBytes = md5.ComputeHash(file);
                // Clear releases the algorithm's resources once the digest has been taken.
                md5.Clear();

                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < hashBytes.Length; i++)
                {
                    // The x2 format writes two lowercase digits per byte, so a 16-byte MD5 digest
                    // becomes 32 characters and the byte 0x0A becomes 0a.
                    sb.Append(hashBytes[i].ToString("x2"));
                }

                hashCode = sb.ToString();
            }
        }

        return hashCode;
    }

    /// <summary>
    /// 计算指定文件的哈希码
    /// 使用CRC加密
    /// </summary>
    /// <param name="fileName">指定的文件</param>
    /// <returns></returns>
    public static string ComputeCRC32(string fileName)
    {
        string hashCode = string.Empty;

        if (File.Exists(fileName))
        {
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                Crc32 crc32 = new Crc32();
                // The string is twice as long as the number of bytes ComputeHash returns.
                byte[] hashBytes = crc32.ComputeHash(file);
                crc32.Clear();

                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("x2"));
                }

                hashCode = sb.ToString();
            }
        }

        return hashCode;
    }

    /// <summary>
    /// 计算指定文件的哈希码
    /// 使用SHA1加密
    /// </summary>
    /// <param name="fileName">指定的文件</param>
    /// <returns></returns>
    public static string ComputeSHA1(string fileName)
    {
        string hashCode = string.Empty;

        if (File.Exists(fileName))
        {
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                SHA1 sha1 = SHA1.Create();
                // A SHA1 digest is 20 bytes, so the result is 40 characters.
                byte[] hashBytes = sha1.ComputeHash(file);
                sha1.Clear();

                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("x2"));
                }

                hashCode = sb.ToString();
            }
        }

        return hashCode;
    }
}
