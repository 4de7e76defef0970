using UnityEngine;

public class LOOK_StreamingAssetsPath : MonoBehaviour
{
    void Start()
    {
        //StreamingAssets
        // Built from dataPath, which matches the StreamingAssets location only on platforms that
        // store it under the data folder.
        string path = Application.dataPath + "/StreamingAssets/";

        Debug.Log(path);
    }

}
