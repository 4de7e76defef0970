using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// The spawn pools by name; PoolManager.Pools holds the one set.
    /// </summary>
    public class SpawnPoolsDict
    {
        private Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>
        /// Creates a GameObject named poolName + "Pool" holding a new SpawnPool, and keeps it under
        /// poolName (replacing any pool of that name).
        /// </summary>
        public SpawnPool Create(string poolName)
        {
            GameObject owner = new GameObject(poolName + "Pool");
            SpawnPool pool = owner.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        public SpawnPool this[string key]
        {
            get { return pools[key]; }
        }
    }

    /// <summary>
    /// Spawns and despawns the instances of its prefab pools; despawned instances are kept
    /// inactive for the next spawn.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public bool matchPoolScale = false;
        public bool matchPoolLayer = false;
        public bool dontReparent = false;

        private List<PrefabPool> prefabPools = new List<PrefabPool>();

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            prefabPool.spawnPool = this;
            prefabPools.Add(prefabPool);
            if (prefabPool.preloadTime)
            {
                StartCoroutine(prefabPool.PreloadOverTime());
            }
            else
            {
                prefabPool.Preload(prefabPool.preloadAmount);
            }
        }

        /// <summary>
        /// An instance of the prefab named prefabName, or null when its pool is at its limit.
        /// </summary>
        public Transform Spawn(string prefabName)
        {
            PrefabPool prefabPool = prefabPools.Find(p => p.prefab.name == prefabName);
            return prefabPool.SpawnInstance();
        }

        public void Despawn(Transform instance)
        {
            for (int i = 0; i < prefabPools.Count; i++)
            {
                if (prefabPools[i].DespawnInstance(instance))
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The instances of one prefab and the rules for them: preloading, a limit (FIFO reuses the
    /// oldest active one) and culling of despawned instances above cullAbove.
    /// </summary>
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool preloadTime = false;
        public int preloadFrames = 2;
        public float preloadDelay = 0;
        public bool limitInstances = false;
        public int limitAmount = 100;
        public bool limitFIFO = false;
        public bool cullDespawned = false;
        public int cullAbove = 50;
        public int cullDelay = 60;
        public int cullMaxPerPass = 5;

        internal SpawnPool spawnPool;
        public List<Transform> spawned = new List<Transform>();
        public List<Transform> despawned = new List<Transform>();
        private bool cullingActive = false;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        public int totalCount
        {
            get { return spawned.Count + despawned.Count; }
        }

        internal Transform SpawnInstance()
        {
            if (despawned.Count == 0)
            {
                if (!limitInstances || totalCount < limitAmount)
                {
                    despawned.Add(MakeInstance());
                }
                else if (limitFIFO && spawned.Count > 0)
                {
                    DespawnInstance(spawned[0]);
                }
                else
                {
                    return null;
                }
            }
            Transform instance = despawned[0];
            despawned.RemoveAt(0);
            spawned.Add(instance);
            instance.gameObject.SetActive(true);
            return instance;
        }

        internal bool DespawnInstance(Transform instance)
        {
            if (!spawned.Remove(instance))
            {
                return false;
            }
            despawned.Add(instance);
            instance.gameObject.SetActive(false);
            if (cullDespawned && !cullingActive && despawned.Count > cullAbove)
            {
                cullingActive = true;
                spawnPool.StartCoroutine(CullDespawned());
            }
            return true;
        }

        private Transform MakeInstance()
        {
            GameObject go = InstanceHandler.InstantiatePrefab(prefab.gameObject, spawnPool.transform.position, spawnPool.transform.rotation);
            Transform instance = go.transform;
            instance.name = prefab.name + (totalCount + 1).ToString("#000");
            if (!spawnPool.dontReparent)
            {
                instance.SetParent(spawnPool.transform);
            }
            if (spawnPool.matchPoolScale)
            {
                instance.localScale = Vector3.one;
            }
            if (spawnPool.matchPoolLayer)
            {
                go.layer = spawnPool.gameObject.layer;
            }
            go.SetActive(false);
            return instance;
        }

        internal void Preload(int amount)
        {
            if (limitInstances)
            {
                amount = Mathf.Min(amount, limitAmount - totalCount);
            }
            for (int i = 0; i < amount; i++)
            {
                despawned.Add(MakeInstance());
            }
        }

        /// <summary>
        /// After preloadDelay, makes what is missing of preloadAmount, spread over preloadFrames
        /// frames.
        /// </summary>
        internal IEnumerator PreloadOverTime()
        {
            yield return new WaitForSeconds(preloadDelay);
            int amount = preloadAmount - totalCount;
            int perFrame = Mathf.Max(1, amount / Mathf.Max(1, preloadFrames));
            while (amount > 0)
            {
                Preload(Mathf.Min(perFrame, amount));
                amount -= perFrame;
                yield return null;
            }
        }

        /// <summary>
        /// Every cullDelay seconds destroys up to cullMaxPerPass despawned instances while more
        /// than cullAbove are despawned.
        /// </summary>
        private IEnumerator CullDespawned()
        {
            while (despawned.Count > cullAbove)
            {
                yield return new WaitForSeconds(cullDelay);
                for (int i = 0; i < cullMaxPerPass && despawned.Count > cullAbove; i++)
                {
                    Transform instance = despawned[0];
                    despawned.RemoveAt(0);
                    InstanceHandler.DestroyInstance(instance.gameObject);
                }
            }
            cullingActive = false;
        }
    }
}
