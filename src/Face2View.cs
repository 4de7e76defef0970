/*
 * Each frame, copies the view transform's rotation onto this object, falling back to the main
 * camera.
 */
using UnityEngine;

public class Face2View : MonoBehaviour
{
    public Transform transformCameraView;

    void Awake()
    {
        if(transformCameraView == null)
        {
            transformCameraView = Camera.main.transform;
        }
    }


    void LateUpdate()
    {
        transform.rotation = transformCameraView.rotation;
    }
}
