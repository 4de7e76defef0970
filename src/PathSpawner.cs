/*
 * Endlessly extends the path to the right. Start loads every PathGameObject prefab under
 * Resources/Paths and seeds lastSpawnedPath with the scene object FirstPath. It then starts a
 * coroutine that, at the end of each frame, spawns a random prefab whenever the player is within 5
 * units of the last segment. Because each spawn becomes the new lastSpawnedPath, the check always
 * measures against the rightmost segment.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PathSpawner : MonoBehaviour
{
    public static PathSpawner instance;
    public PathGameObject[] paths;
    public PathGameObject lastSpawnedPath;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        paths = Resources.LoadAll("Paths", typeof(PathGameObject)).Cast<PathGameObject>().ToArray();
        this.lastSpawnedPath = GameObject.Find("FirstPath").GetComponent<PathGameObject>();
        StartCoroutine(this.DoSpawnPaths());


    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator DoSpawnPaths()
    {
        while (true)
        {
            float distanceBetweenLastSpawnedPathAndPlayer = Vector2.Distance(PlayerController.instance.transform.position, this.lastSpawnedPath.transform.position);

            if (distanceBetweenLastSpawnedPathAndPlayer < 5)
            {
                PathGameObject newPathGameObject = Instantiate(this.GetRandomPath());
                Vector3 newPathGameObjectPosition = this.lastSpawnedPath.transform.position;
                // Places the new segment edge to edge with the last one. For example, a 10-wide
                // last segment at x=0 and a 6-wide new one give x = 0 + 5 + 3 = 8, with each
                // half-width taken from the collider bounds.
                newPathGameObjectPosition.x += this.lastSpawnedPath.boxCollider.bounds.size.x / 2f + newPathGameObject.boxCollider.bounds.size.x / 2f;
                newPathGameObject.transform.position = newPathGameObjectPosition;

                this.lastSpawnedPath = newPathGameObject;//每次都需要保存到这
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public PathGameObject GetRandomPath()
    {
        int randomIndex = Random.Range(0, this.paths.Length);
        return this.paths[randomIndex];
    }
}
