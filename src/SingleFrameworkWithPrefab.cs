/*
 * Provides the same lazy per-type singleton as SingleFramework, but never creates one: a copy of T
 * must already be in the scene, or Instance throws. Resolution picks the first copy marked active,
 * else the last one found. It then disables the other copies, can keep the chosen one across scene
 * loads, and runs Init once.
 */
using System;
using UnityEngine;


/// <summary>
/// 单类框架
/// </summary>
public abstract class SingleFrameworkWithPrefab<T> : MonoBehaviour where T : SingleFrameworkWithPrefab<T>
{
    public bool isInitOnAwake = true;

    /// <summary>
    /// 场景切换后是否保留物体
    /// </summary>
    public bool isSetDontDestoryOnLoad = false;

    private bool isInited = false;

    private bool isActive = false;

    protected SingleFrameworkWithPrefab()
    {

    }

    /// <summary>
    /// 当场景中存在多个单个实例预制（场景中动态加载的预制）时，取isActive值为true的实例
    /// </summary>
    static T instance;
    /// <summary>
    /// 获取当前框架的实例
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            string className = typeof(T).Name;

            // FindObjectsOfType skips objects on inactive GameObjects, so a copy there is not
            // found.
            T[] controllers = FindObjectsOfType<T>();
            for (int i = 0; i < controllers.Length; i++)
            {
                if (controllers[i].isActive)
                {
                    instance = controllers[i];
                    break;
                }
                else if (i == controllers.Length - 1)
                {
                    instance = controllers[i];
                }
            }
            if (instance != null)
            {
                if (!instance.isActive)
                {
                    instance.isActive = true;
                    for (int i = 0; i < controllers.Length; i++)
                    {
                        if (!controllers[i].isActive)
                        {
                            controllers[i].enabled = false;
                        }
                    }
                }
            }
            else
            {
                // With no copy found, the getter throws instead of creating one, so the object
                // must be present before the first access.
                throw new Exception("场景中不存在指定预制:" + className);
            }

            if (instance.isSetDontDestoryOnLoad)
            {
                DontDestroyOnLoad(instance.gameObject);
                // Cleared so DontDestroyOnLoad is applied once.
                instance.isSetDontDestoryOnLoad = false;
            }

            if (!instance.isInited)
            {
                instance.Init();
                instance.isInited = true;
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        // Reading Instance resolves the singleton and runs its Init once, on whichever copy it
        // picks.
        if (isInitOnAwake && !Instance.isInited)
        {
            instance.Init();
            instance.isInited = true;
        }
    }

    protected virtual void Destroy()
    {
        // Clears the per-T cache so the next Instance read searches the scene again.
        instance = null;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// 手动初始化
    /// </summary>
    public void ManualInitialization()
    {

    }
}
