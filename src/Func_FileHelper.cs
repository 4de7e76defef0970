/*
 * Gathers static file helpers: a recursive file listing with extension and directory filters,
 * detection of same-named files in a tree, plain text read and write, path trimming, and storage
 * under the persistent data path. The persistent-path methods take a path relative to
 * Application.persistentDataPath. The JSON pair wraps LitJson serialization around the plain text
 * pair, so data written by one is read back by the other with the same encoding.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.IO;
using LitJson;

/// <summary>
/// 文件操作帮助类
/// </summary>
public class Func_FileHelper
{
    /// <summary>
    /// 从指定文件路径获取所有含指定扩展名（excludeExtension|excludeExtension）的文件
    /// </summary>
    /// <param name="DirectoyPath"></param>
    /// <param name="lstSaveFiles"></param>
    /// <param name="getAll"></param>
    /// <param name="extension"></param>
    /// <param name="excludeExtension"></param>
    /// <param name="excludeDirectory"></param> 
    public static void GetAllFiles(string DirectoyPath, List<string> lstSaveFiles, bool getAll, string extension, string excludeExtension, string excludeDirectory)
    {
        // Each '|'-separated entry is matched case-insensitively as a substring of the current
        // directory path. A match skips this directory, and also its whole subtree, because
        // recursion re-enters here. Empty entries are ignored, so string.Empty excludes nothing.
        string[] excludeDirectorys = excludeDirectory.Split('|');
        for (int i = 0; i < excludeDirectorys.Length; i++)
        {
            if (excludeDirectorys[i] != string.Empty && DirectoyPath.ToLower().Contains(excludeDirectorys[i].ToLower()))
            {
                return;
            }
        }

        string[] paths = Directory.GetFiles(DirectoyPath);
        string[] excludeExtensions = excludeExtension.Split('|');
        string[] extensions = extension.Split('|');
        for (int i = 0; i < paths.Length; i++)
        {
            bool flag = true;
            for (int j = 0; j < excludeExtensions.Length; j++)
            {
                // The entry is lowercased and compared exactly with the file's extension, dot
                // included; e.g. "meta" excludes a.meta.
                if (excludeExtensions[j] != string.Empty && Path.GetExtension(paths[i]) == "." + excludeExtensions[j].ToLower())
                {
                    flag = false;
                    break;
                }
            }
            if (!flag)
                continue;
            for (int j = 0; j < extensions.Length; j++)
            {
                // Extensions match exactly and case-sensitively; with "png|jpg", a.png is added
                // and a.txt is not. Clearing flag stops the catch-all below from adding the file a
                // second time.
                if (Path.GetExtension(paths[i]) == "." + extensions[j])
                {
                    lstSaveFiles.Add(paths[i]);
                    flag = false;
                    break;
                }
            }
            // An empty extension filter accepts every file that passed the exclusion check.
            if (string.IsNullOrEmpty(extension) && flag)
            {
                lstSaveFiles.Add(paths[i]);
            }
        }
        // Recursion appends to the same list, so results build up across calls unless the caller
        // clears it.
        if (getAll)
        {
            string[] pathsDir = Directory.GetDirectories(DirectoyPath);
            for (int i = 0; i < pathsDir.Length; i++)
            {
                GetAllFiles(pathsDir[i], lstSaveFiles, getAll, extension, excludeExtension, excludeDirectory);
            }
        }
    }

    /// <summary>
    /// 获取同名文件
    /// </summary>
    /// <param name="DirectoyPath"></param>
    /// <param name="lstSaveFiles"></param>
    /// <param name="extension"></param>
    /// <param name="excludeExtension"></param>
    /// <returns></returns>
    public static Dictionary<string, string> GetRepeatFiles(string DirectoyPath, List<string> lstSaveFiles, string extension, string excludeExtension)
    {
        // Cleared first so only this scan's files are compared; after the call the list holds
        // every file found.
        lstSaveFiles.Clear();

        GetAllFiles(DirectoyPath, lstSaveFiles, true, extension, excludeExtension, string.Empty);

        // dic_al maps each bare file name to the first path seen with it, and dic_re collects only
        // the duplicates. Names compare case-sensitively.
        Dictionary<string, string> dic_al = new Dictionary<string, string>();
        Dictionary<string, string> dic_re = new Dictionary<string, string>();
        for (int i = 0; i < lstSaveFiles.Count; i++)
        {
            if (!dic_al.ContainsKey(Path.GetFileName(lstSaveFiles[i])))
            {
                dic_al.Add(Path.GetFileName(lstSaveFiles[i]), lstSaveFiles[i]);
            }
            else
            {
                string repeatKey = Path.GetFileName(lstSaveFiles[i]);
                // The first occurrence goes in under its bare name only once, when its first
                // duplicate appears.
                if (!dic_re.ContainsKey(repeatKey)) dic_re.Add(repeatKey, dic_al[repeatKey]);
                // Later copies are keyed by the first path plus a new GUID, so a third copy never
                // collides; e.g. a.png in X and in Y gives {a.png: X/a.png, X/a.png.<guid>:
                // Y/a.png}.
                dic_re.Add(dic_al[Path.GetFileName(lstSaveFiles[i])] + "." + Guid.NewGuid().ToString(), lstSaveFiles[i]);
            }
        }
        return dic_re;
    }

    /// <summary>
    /// 计算相对路径
    /// </summary>
    /// <param name="allPath"></param>
    /// <param name="relativePathTop"></param>
    /// <returns></returns>
    public static string GetRelativePath(string allPath, string relativePathTop)
    {
        // Returns the tail that starts at the first occurrence of relativePathTop and keeps that
        // text; e.g. ("D:/p/Assets/a.png", "Assets") gives "Assets/a.png". relativePathTop must
        // occur in allPath, because otherwise IndexOf gives -1 and Substring throws.
        int index = allPath.IndexOf(relativePathTop);
        return allPath.Substring(index);
    }

    /// <summary>
    /// 检测指定文件路径的文件是否存在
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static bool CheckIsExist(string filePath)
    {
        if (System.IO.File.Exists(filePath))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 将内容写入到指定路径文件中
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <param name="content">内容</param>
    /// <returns></returns>
    public static int WrittingText2File(string filePath, string content)
    {
        int result = 0;
        try
        {
            // Any exception becomes -1 instead of propagating, and success returns 0.
            // Encoding.Default matches ReadingTextFromFile.
            System.IO.File.WriteAllText(filePath, content, System.Text.Encoding.Default);
        }
        catch
        {
            result = -1;
        }
        return result;
    }
    /// <summary>
    /// 从指定路径文件中读取文本内容
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static string ReadingTextFromFile(string filePath)
    {
        string result = string.Empty;
        try
        {
            // Failures are swallowed, so a missing or unreadable file returns the same empty
            // string as an empty file.
            result = System.IO.File.ReadAllText(filePath, System.Text.Encoding.Default);
        }
        catch
        {

        }
        return result;
    }

    /// <summary>
    /// 检测文件类型
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="extension"></param>
    /// <returns></returns>
    public static bool CheckExtension(string filePath, string extension)
    {
        // GetExtension includes the leading dot and the comparison is case-sensitive, so pass
        // ".png", not "png".
        string ex = System.IO.Path.GetExtension(filePath);
        if (ex == extension)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检测指定路径是否为目录或指定文件夹已经存在
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool IsDirectoryAndExists(string path)
    {
        if (System.IO.Directory.Exists(path))
        {
            return true;
        }
        return false;
    }

    public static string DealFilePath2Assets(string filePath)
    {
        // Splitting on "Assets" drops empty pieces; e.g. "C:/p/Assets/Art/a.png" gives ["C:/p/",
        // "/Art/a.png"], and the method returns "Assets/Art/a.png". A path that already starts
        // with Assets leaves one piece and comes back unchanged.
        string[] outStrs = filePath.Split(new string[] { "Assets" }, System.StringSplitOptions.RemoveEmptyEntries);

        if (outStrs.Length > 1)
        {
            return "Assets" + outStrs[1];
        }
        else
        {
            return filePath;
        }
    }

    /// <summary>
    /// 从持久化目录下读取指定文件的内容
    /// </summary>
    /// <param name="path"></param>
    /// <param name="encoding"></param>
    /// <returns></returns>
    public static string ReadFromPersistentDataPath(string path, Encoding encoding)
    {
        string fullPath = Application.persistentDataPath + "/" + path;
        // A missing file yields an empty string rather than an exception.
        if (!File.Exists(fullPath))
        {
            return string.Empty;
        }

        using (StreamReader sr_cache_user_data = new StreamReader(fullPath, encoding))
        {
            return sr_cache_user_data.ReadToEnd();
        }
    }

    public static void WriteToPersistentDataPath(string content, string path, System.IO.FileMode fileMode, Encoding encoding)
    { 
        string fullPath = Application.persistentDataPath + "/" + path;

        // FileStream does not create directories, so the target folder must already exist. With
        // FileMode.Create, an existing file is truncated.
        var fileStream = new System.IO.FileStream(fullPath, fileMode);
        var sw = new System.IO.StreamWriter(fileStream, encoding);

        // The text is written in the encoding passed in, the one ReadFromPersistentDataPath reads
        // with; characters it cannot represent are replaced before writing.
        sw.Write(encoding.GetChars(encoding.GetBytes(content)), 0, encoding.GetChars(encoding.GetBytes(content)).Length);
        // Closing the writer also closes the underlying FileStream.
        sw.Close();
        sw.Dispose();
    }

    public static T Read_T_FromPersistentDataPath<T>(string path, Encoding encoding)
    {
        T result = JsonMapper.ToObject<T>(ReadFromPersistentDataPath(path, encoding));
        return result;

    }

    public static void Write_T_ToPersistentDataPath<T>(T content, string path, System.IO.FileMode fileMode, Encoding encoding)
    {
        // LitJson serializes the value to JSON, which is written as text so
        // Read_T_FromPersistentDataPath can parse it back.
        string str = JsonMapper.ToJson(content);
        WriteToPersistentDataPath(str, path, fileMode, encoding);
    }
}
