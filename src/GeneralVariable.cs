using UnityEngine;

public class GeneralVariable
{
    /// <summary>
    /// 获取打包所在的StreamingAssets路径
    /// </summary>
    public static string StreamingAssetsPath
    {
        get
        {
            string path = string.Empty;
#if UNITY_EDITOR || UNITY_STANDALONE_WIN
            path = "file://" + Application.streamingAssetsPath + "/";
#elif UNITY_ANDROID
            path = "jar:file://" + Application.dataPath + "!/assets/";
#elif UNITY_IPHONE
            path = "file://" + Application.dataPath + "/Raw/";
#endif
            return path;
        }
    }
    /// <summary>
    /// 获取AB包的存放路径
    /// </summary>
    public static string AssetBundlePath
    {
        get
        {
            return StreamingAssetsPath  + "BuildABs/";
        }
    }
}
