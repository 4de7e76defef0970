/*
 * Stores prefabs in a singleton dictionary keyed by name, each paired with an integer ID and its
 * name; GetPrefabByName returns null for an unknown name.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class _Prefab
{
    public int prefab_ID;
    public string prefab_Name;
    public GameObject prefab_GameObject;

    public _Prefab(int id, string name, GameObject prefab)
    {
        this.prefab_ID = id;
        this.prefab_Name = name;
        this.prefab_GameObject = prefab;
    }
}

/// <summary>
/// T appears only in the type name, not in the class body.
/// </summary>
public class Prefabs_Cool<T> : SingleFramework<Prefabs_Cool<T>>
{
    public Dictionary<string, _Prefab> dicPrefabs = new Dictionary<string, _Prefab>();

    public _Prefab GetPrefabByName(string IndexName)
    {
        if (dicPrefabs.ContainsKey(IndexName))
        {
            return dicPrefabs[IndexName];
        }
        else
        {
            return null;
        }

    }
}
