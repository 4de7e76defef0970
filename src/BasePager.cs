/*
 * Base for UI pages, where each page derives with itself as T and gets a static Instance. The page
 * object is found or instantiated lazily as the first child of the pager's own GameObject. The
 * first access to PageGameObject, or Awake when isInitOnAwake is set, runs InitAll, which calls
 * the subclass's InitComponent and BindingEvent and registers the pager in dicPagersCool under
 * pagerID. Show and Hide toggle the page object between their Before and After hooks, and
 * OnDestroy drops the registration before _Destroy runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 抽象页面基类，必须继承的类型(T)继承该类型
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class BasePager<T> : MonoBehaviour where T : BasePager<T>
{
    //页面预设的路径（规定页面预制服的路径）
    public static readonly string PREFAB_PATH = "Prefabs/UI_Prefab/Pages/";

    [Tooltip("是否在Awake的时候初始化，如果你在Awake里使用.Instance进行初始化，请选择否。")]

    //是否在Awake的时候初始化,Awake先于start
    public bool isInitOnAwake = false;
    //是否初始化界面
    private bool isInited = false;



    //页面名称，通过页面预设来决定
    public string pagerName
    {
        // TrimEnd removes every trailing 'r', so a type named ShopPager gives ShopPage and the
        // prefab path Prefabs/UI_Prefab/Pages/ShopPage.
        get
        {
            //获取到泛型T的名称为 "TB + Pager" 格式
            return typeof(T).Name.TrimEnd('r');
        }
    }

    //页面预设路径
    //通过页面预设路径 加载页面预设
    public string pPrefabPath
    {
        get
        {
            return PREFAB_PATH + pagerName;
        }
    }

    //页面预设，场景中的游戏物体
    private GameObject pageGameObject;
    //页面预设基类，将第一层子物体命名为对应的子类脚本名字
    public GameObject PageGameObject
    {
        get
        {
            // Resolution order: first the first child of the GameObject registered under pagerID,
            // then this object's own first child, and only then a new instance of the prefab.
            if (pageGameObject == null)
            {
                //缓存不为空,则PageGameObject对象是缓存里的
                if (dicPagersCool.ContainsKey(pagerID))
                {
                    pageGameObject = dicPagersCool[pagerID].transform.GetChild(0).gameObject;//得取它的预设
                }
                else if (transform.childCount > 0)//缓存为空,预设也未空
                {
                    pageGameObject = transform.GetChild(0).gameObject;
                }
                else //缓存和预设为空,进行实例化
                {

                    try
                    {
                        // A missing prefab makes Instantiate throw, and the catch rethrows it as a
                        // plain Exception that carries only the message.
                        pageGameObject = Instantiate(Resources.Load<GameObject>(pPrefabPath));
                        pageGameObject.name = pagerName;

                        // Makes sure InitAll runs for the newly built page object before it is
                        // returned.
                        isInited = false;
                        pageGameObject.transform.SetParent(transform);
                        //把预设图片设置为自己的第一个子物体
                        pageGameObject.transform.localPosition = Vector3.zero;
                        pageGameObject.transform.localScale = Vector3.one;
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                }
               
            }

            if (!isInited)
            {
                InitAll();
            }
            return pageGameObject;
        }
    }


    private static T instance;//注意设置,每一个子UI是都有其单例的
    public static T Instance
    {
        get
        {
            //如果单例不为空(初始化过了)，则直接返回

            if (instance == null)
            {
                // Checked only while no instance is cached: more than one T in the scene throws
                // rather than picking one of them.
                if (FindObjectsOfType<T>().Length > 1)
                {
                    throw new Exception(typeof(T).Name + "单例物体只允许存在一个~~~");
                }
            }


            if (instance != null)
            {
                return instance;
            }
            //如果单例为空，则进行初始化（find寻找subPager物体，
            //如果有就赋值给返回值，没有就加载预设生成取得instance）
            instance = GameObject.FindObjectOfType<T>();

            // Reading PageGameObject finds or builds the page object and runs InitAll on first
            // access.
            instance.CheckOrLoadObject();
            return instance;
        }

    }
    ///资源检查或加载资源obj，怕你直接通过BasePager 进行
    ///调用.instans 方法进行的访问 此时没有obj
    public void CheckOrLoadObject()
    {
        if (PageGameObject == null)
        {
            throw new Exception("PageGameObject未生成~~~");
        }
    }


    //页面ID，唯一的索引，每个页面都必须存在ID，规则是不能相同。
    //通过页面编号来找到对应的UI界面,还有这个ID和脚本的类型名称有关
    public abstract int pagerID { get; }

    //加载组件
    public abstract void InitComponent();
    //绑定事件
    public abstract void BindingEvent();


    //页面上的相机
    private Camera uiCamera;
    public Camera UICamera
    {
        get
        {
            if (uiCamera == null)
            {
                // Searches the whole hierarchy under the root, so it caches the first Camera found
                // there, which need not belong to this page.
                uiCamera = transform.root.GetComponentInChildren<Camera>();
            }
            return uiCamera;
        }
    }

    private RectTransform rectTransform;
    //页面的RectTransform
    public RectTransform PagerRectTransform
    {
        get
        {
            if (rectTransform == null)
            {
                rectTransform = transform.GetComponent<RectTransform>();
            }
            return this.rectTransform;
        }
    }

    //系统调用函数
    private void InitAll()
    {
        // Set first, so an InitComponent that reads PageGameObject does not start InitAll again.
        isInited = true;
        //加载组件
        InitComponent();
        //绑定事件
        BindingEvent();

        // Registration comes last, and it throws if another pager already holds this pagerID.
        Add2DicPagersCool();
    }
    //显示页面
    public virtual void Show()
    {
        this.BeforeShow();

        //显示子体
        this.PageGameObject.SetActive(true);

        this.AfterShow();

       
    }
    //隐藏页面
    public virtual void Hide()
    {
        BeforeHide();
        // Uses the cached field rather than PageGameObject, so Hide neither builds nor initializes
        // the page.
        pageGameObject.SetActive(false);
        AfterHide();
    }


    #region  show 和 hide的扩展方法
    public virtual void BeforeShow()
    {
    }
    public virtual void AfterShow()
    {
    }

    public virtual void BeforeHide()
    {


    }
    public virtual void AfterHide()
    {
    }
    #endregion

    /// <summary>
    /// Maps pagerID to the pager's own GameObject, not to the page object; PageGameObject reads the
    /// first child of that GameObject.
    /// </summary>
    public static Dictionary<int, GameObject> dicPagersCool = new Dictionary<int, GameObject>();
    void Add2DicPagersCool()
    {
        if (dicPagersCool.ContainsKey(pagerID))
        {
            throw new Exception(pagerName + " 页面的ID " + pagerID + " 冲突了...ID已被占用");
        }
        dicPagersCool.Add(pagerID, this.gameObject);
    }

    void RemoveFromDicPagersCool()
    {
        if (dicPagersCool.ContainsKey(pagerID))
        {
            dicPagersCool.Remove(pagerID);
        }


    }

    //调用生命周期方法
    private void Awake()
    {
        // InitAll runs before CheckOrLoadObject, so the pager is already registered and
        // PageGameObject takes its first child from the dictionary instead of loading the prefab.
        if (isInitOnAwake)
        {
            InitAll();
            CheckOrLoadObject();
        }
        _Awake();
    }
    private void Start()
    {
        _Start();
    }
    private void OnEnable()
    {
        _Enable();
    }
    private void OnDisable()
    {
        _Disable();
    }

    private void OnDestroy()
    {
        // Remove returns false for a missing key, so destroying a pager that never initialized
        // causes no error.
        dicPagersCool.Remove(pagerID);

        _Destroy();
    }

    //用户扩展方法
    public virtual void _Destroy()
    {
        // Destroys the page object, whether it was instantiated or found as the first child.
        if (pageGameObject != null)
        {
            Destroy(pageGameObject);
        }

    }
    public virtual void _Awake()
    {

    }
    public virtual void _Start()
    {

    }
    public virtual void _Enable()
    {

    }
    public virtual void _Disable()
    {

    }
}
