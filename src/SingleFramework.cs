/*
 * Gives each subclass T one shared instance, resolved lazily by Instance. An existing component in
 * the scene is preferred; otherwise one is added to a GameObject named after T. The resolved
 * instance is marked active, can be kept across scene loads, and has Init run once. Awake can
 * trigger this resolution early.
 */
using UnityEngine;


/// <summary>
/// 单类框架
/// </summary>
public abstract class SingleFramework<T> : MonoBehaviour where T : SingleFramework<T>
{
    public bool isInitOnAwake = true;

    /// <summary>
    /// 场景切换后是否保留物体
    /// </summary>
    public bool isSetDontDestoryOnLoad = false;

    private bool isInited = false;

    /// <summary>
    /// Marks the copy chosen as the singleton; the other copies stay false and get disabled.
    /// </summary>
    private bool isActive = false;

    protected SingleFramework()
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

            // Takes the first copy already marked active, else the last copy found; e.g. with
            // three unmarked copies, the third is chosen.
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
                    // Every copy not marked active, that is every copy but the chosen one, has its
                    // component disabled.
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
                // Reuses a GameObject named after the type, e.g. "ShaderMounter", before creating
                // a new one.
                GameObject obj = GameObject.Find(className);
                if (obj == null)
                {
                    obj = new GameObject(className);
                }
                instance = obj.AddComponent<T>();
            }

            if (instance.isSetDontDestoryOnLoad)
            {
                DontDestroyOnLoad(instance.gameObject);
                // Cleared so the object is registered only once.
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
        // Reading Instance resolves the singleton and runs its Init, which may be a different copy
        // from this one.
        if (isInitOnAwake && !Instance.isInited)
        {
            instance.Init();
            instance.isInited = true;
        }
    }

    void Start()
    {
        _Start();
    }

    protected virtual void _Start()
    {

    }

    /// <summary>
    /// instance is static per closed generic type, so clearing it affects only this T, and the next
    /// Instance read searches again.
    /// </summary>
    protected virtual void Destroy()
    {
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
