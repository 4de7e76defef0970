/*
 * At Awake, builds a PoolManager pool named PetPrefabs around one pet prefab loaded from
 * Resources, then spawns one instance by the prefab's name and despawns it straight away.
 */
using UnityEngine;
using PathologicalGames;
public class LOOK_PoolManager : MonoBehaviour
{
    void Awake()
    {
        Transform cityPrefab = Resources.Load<Transform>("Prefabs/Pet_Prefab/no0010/no0010_3");
        SpawnPool citySpawnPool = PoolManager.Pools.Create("PetPrefabs");
        citySpawnPool.matchPoolLayer = false;
        citySpawnPool.matchPoolScale = false;
        citySpawnPool.dontReparent = false;

        PrefabPool cityPrefabPool = new PrefabPool(cityPrefab);
        // Preloads 2 instances spread over 10 frames and caps live instances at 2, reusing the
        // oldest when the cap is reached. Despawned copies above 2 are culled after 30 s, at most
        // 5 per pass.
        cityPrefabPool.preloadAmount = 2;
        cityPrefabPool.preloadTime = true;
        cityPrefabPool.preloadFrames = 10;
        cityPrefabPool.preloadDelay = 0f;
        cityPrefabPool.limitInstances = true;
        cityPrefabPool.limitAmount = 2;
        cityPrefabPool.limitFIFO = true;
        cityPrefabPool.cullDespawned = true;
        cityPrefabPool.cullAbove = 2;
        cityPrefabPool.cullDelay = 30;
        cityPrefabPool.cullMaxPerPass = 5;

        citySpawnPool.CreatePrefabPool(cityPrefabPool);

        SpawnPool pool = PoolManager.Pools["PetPrefabs"];
        Transform instance = pool.Spawn("no0010_3");
        pool.Despawn(instance);
    }
}
