/*
 * Returns a new list of every active MonoBehaviour whose type is or implements T, empty when none
 * match.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 扩展的物体查找
/// </summary>
public class C_FindObjectsEX : SingleFramework<C_FindObjectsEX>
{
    /// <summary>
    /// 找到场景中（激活的）所有属于T类型的MonoBehaviour
    /// </summary>
    public List<MonoBehaviour> FindMonoBehavioursWithT<T>()
    {
        List<MonoBehaviour> lstMono = new List<MonoBehaviour>();
        MonoBehaviour[] monos = FindObjectsOfType<MonoBehaviour>();
        for (int i = 0; i < monos.Length; i++)
        {
            // The is test lets T be an interface, which FindObjectsOfType<T> cannot take as its
            // type argument.
            if (monos[i] is T)
            {
                lstMono.Add(monos[i]);
            }
        }
        return lstMono;
    }
}
