using UnityEngine;
using System;
using System.IO;
using System.Text;

/// <summary>
/// Mirrors Debug logging. EnableLog gates the console and isWriteLog gates the file, independently
/// of each other.
/// </summary>
public class LogHelper
{
    //写入日志的路径
    public static string path = Application.dataPath + "/LogFile.txt";


    public static bool EnableLog = true;
    public static bool isWriteLog = true;

    /// <summary>
    /// 类似于 Debug.Log
    /// </summary>
    /// <param name="message"></param>
    public static void Log(object message)
    {
        Log(message, null);
    }

    /// <summary>
    /// 类似于 Debug.Log
    /// </summary>
    /// <param name="message"></param>
    /// <param name="context"></param>
    public static void Log(object message, UnityEngine.Object context)
    {
        if (EnableLog)
            Debug.Log(message, context);
        if (isWriteLog)
            WriteLog(message);
    }

    /// <summary>
    /// 类似于 Debug.LogError
    /// </summary>
    /// <param name="message"></param>
    public static void LogError(object message)
    {
        LogError(message, null);
    }

    /// <summary>
    /// 类似于 Debug.LogError
    /// </summary>
    /// <param name="message"></param>
    /// <param name="context"></param>
    public static void LogError(object message, UnityEngine.Object context)
    {
        if (EnableLog)
            Debug.LogError(message, context);
        if (isWriteLog)
            WriteLog(message);
    }

    /// <summary>
    /// 类似于 Debug.LogWarning
    /// </summary>
    /// <param name="message"></param>
    public static void LogWarning(object message)
    {
        LogWarning(message, null);
    }

    /// <summary>
    /// 类似于 Debug.LogWarning
    /// </summary>
    /// <param name="message"></param>
    /// <param name="context"></param>
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        if (EnableLog)
            Debug.LogWarning(message, context);
        if (isWriteLog)
            WriteLog(message);
    }

    /// <summary>
    /// 输出异常
    /// </summary>
    /// <param name="exception"></param>
    public static void Exception(Exception exception)
    {
        Exception(exception, null);
    }

    /// <summary>
    /// 输出异常
    /// </summary>
    /// <param name="exception"></param>
    /// <param name="context"></param>
    public static void Exception(Exception exception, UnityEngine.Object context)
    {
        // Exceptions always reach the console regardless of EnableLog. Only the file copy is
        // optional.
        Debug.LogException(exception, context);
        if (isWriteLog)
            WriteLog(exception);
    }

    /// <summary>
    /// 写入日志
    /// </summary>
    /// <param name="str"></param>
    public static void WriteLog(object str)
    {
        // Literal strings are interned, so every lock on this same literal anywhere in the process
        // shares one lock.
        lock ("WriteLog")
        {
            using (FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write))
            {
                // A null message gives an empty line. Each entry is UTF-8 and ends with "\n". The
                // file is opened and closed on every call and created if it is missing.
                byte[] data = Encoding.UTF8.GetBytes(str + "\n");
                fs.Write(data, 0, data.Length);
            }
        }
    }

}
