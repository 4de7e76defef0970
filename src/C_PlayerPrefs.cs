/*
 * Keeps string or JSON values as one file per key in a cache_playerprefs folder under the
 * persistent data path, and reads and writes them through Func_FileHelper. Init runs once through
 * the SingleFramework Instance getter and creates that folder. The folder must exist before any
 * Set call, because the file stream does not create directories. Every accessor checks the key
 * first and then joins it to the folder prefix.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;

public class C_PlayerPrefs : SingleFramework<C_PlayerPrefs>
{
    /// <summary>
    /// Func_FileHelper joins this to the persistent data path with one more slash, which yields the
    /// same doubled slash InitInfo uses.
    /// </summary>
    const string prefixKey = "/cache_playerprefs/";
    static System.Text.Encoding defaultEncoding = System.Text.Encoding.UTF8;

    public override void Init()
    {
        InitInfo();
    }

    public void InitInfo()
    {
        string folderStr = Application.persistentDataPath + "//cache_playerprefs/";
        if (!System.IO.Directory.Exists(folderStr))
        {
            System.IO.Directory.CreateDirectory(folderStr);
        }
    }

    private static bool CheckKeyIsLegitimate(string inputKey)
    {
        // Any key holding \ / : * ? " < > | or a comma throws here instead of returning false, so
        // a bad key raises an exception rather than being skipped.
        Match match = Regex.Match(inputKey, @"[\\/:*?""<>|,]+");
        if (match.Success)
        {
            throw new Exception("C_PlayerPrefs的键不允许非法字符...");
        }
        return true;
    }



    public void SetString(string key, string content)
    {
        if (CheckKeyIsLegitimate(key))
        {
            string filePath = prefixKey + key;

            Func_FileHelper.WriteToPersistentDataPath(content, filePath, System.IO.FileMode.Create, defaultEncoding);
        }
    }

    public void SetTObject<T>(string key, T content)
    {
        if (CheckKeyIsLegitimate(key))
        {
            string filePath = prefixKey + key;

            Func_FileHelper.Write_T_ToPersistentDataPath(content, filePath, System.IO.FileMode.Create, defaultEncoding);
        }
    }
    public string GetString(string key)
    {
        string contentRead = string.Empty;
        if (CheckKeyIsLegitimate(key))
        {
            string filePath = prefixKey + key;

            // Yields an empty string when no file exists for the key.
            contentRead = Func_FileHelper.ReadFromPersistentDataPath(filePath, defaultEncoding);
        }

        return contentRead;
    }

    public T GetTObject<T>(string key)
    {
        T result = default(T);
        if (CheckKeyIsLegitimate(key))
        {
            string filePath = prefixKey + key;

            result = Func_FileHelper.Read_T_FromPersistentDataPath<T>(filePath, defaultEncoding);
        }

        return result;
    }
}
