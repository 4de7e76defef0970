/*
 * Holds a palette that persists across scene loads and returns a random entry from it; the last
 * instance to run Awake becomes the static instance.
 */
using UnityEngine;

public class ColorsHandler : MonoBehaviour
{
    public static ColorsHandler instance;

    public Color[] pathsColor;
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(instance);
    }
    void Start()
    {

    }

    void Update()
    {

    }

    public Color GetRandomColor()
    {
        // The int overload excludes the max, so 4 colors give an index from 0 to 3.
        int r = Random.Range(0, pathsColor.Length);
        return pathsColor[r];
    }
}
