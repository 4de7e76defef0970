using UnityEngine;

public class LOOK_StreamingAssetsPath : MonoBehaviour
{
    void Start()
    {
        //StreamingAssets
        string path = string.Empty;

        // Built from dataPath, which matches the StreamingAssets location only on platforms that
        // store it under the data folder.
        path = Application.dataPath + "/StreamingAssets/";

        Debug.Log(path);
    }

}
