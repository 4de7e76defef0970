/*
 * Runs the home screen. InitComponent finds every button and the shop panel by child path under
 * this object. BindingEvent then wires their click handlers, and BeforeShow refreshes the sound
 * icon each time the page is shown, so InitComponent must run first or those calls hit unassigned
 * references. The shared isAnyBtnDown flag blocks the home-page buttons while the play transition
 * fades over to the level-select page; the shop panel's own buttons never check it. Sound on or
 * off is kept in StaticPlayerPrefs and saved to PlayerPrefs as a lowercase string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
/// <summary>
/// 首页
/// </summary>
public class HomePager : BasePager<HomePager>
{
    #region 定义变量、组件
    //整个首页的Transform
    private RectTransform _RectTransform_HomePage;
    /// <summary>
    /// All paths are relative to this component's transform. If a path doesn't match the hierarchy,
    /// Transform.Find returns null and the GetComponent call in InitComponent throws.
    /// </summary>
    private const string _str_Transform_HomePage = "HomePage";

    //首页组件
    [HideInInspector]
    public CanvasGroup _CanvasGroup_HomePage;

    //开始游戏按钮
    private Button _Button_Btn_Play;
    private const string _str_Button_Btn_Play = "HomePage/Cell5/Btn_Play";

    //排行榜按钮
    private Button _Button_Btn_Rank;
    private const string _str_Button_Btn_Rank = "HomePage/Cell8/BtnGroup/Btn_Rank";

    //声音开关按钮
    private Button _Button_Btn_VoiceGroup;
    private const string _str_Button_Btn_VoiceGroup = "HomePage/Cell8/BtnGroup/Btn_VoiceGroup";

    //分享按钮
    private Button _Button_Btn_Share;
    private const string _str_Button_Btn_Share = "HomePage/Cell8/BtnGroup/Btn_Share";

    //非广告按钮
    private Button _Button_Btn_NoAds;
    private const string _str_Button_Btn_NoAds = "HomePage/Cell8/BtnGroup/Btn_NoAds";

    //Shop界面
    private RectTransform _RectTransform_ShopPanel;
    private const string _str_Transform_ShopPanel = "HomePage/ShopPanel";

    //Shop界面退出按钮
    private Button _Button_Btn_ExitShop;
    private const string _str_Button_Btn_ExitShop = "HomePage/ShopPanel/Image_ShopBg/Btn_ExitShop";

    //Shop界面内购解锁下一关按钮
    public Button _Button_Btn_UnLockNextLevel;
    /// <summary>
    /// Unlike the other shop buttons, this one is public, so code outside the page can reach it
    /// through the page instance.
    /// </summary>
    private const string _str_Button_Btn_UnLockNextLevel = "HomePage/ShopPanel/Image_ShopBg/Btn_UnLockNextLevel_Tap";

    //Shop界面内购解锁全部关卡按钮
    private Button _Button_Btn_UnLockAllLevel;
    private const string _str_Button_Btn_UnLockAllLevel = "HomePage/ShopPanel/Image_ShopBg/Btn_UnLockAllLevel";

    //Shop界面内购去广告按钮
    private Button _Button_Btn_RemoveAds;
    private const string _str_Button_Btn_RemoveAds = "HomePage/ShopPanel/Image_ShopBg/Btn_RemoveAds";
    #endregion


    #region 重写父类属性和方法
    /// <summary>
    /// HomePager的页面ID
    /// </summary>
    public override int pagerID
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 初始化组件
    /// 条件: 场景中有此页面，且pagerID必须为已知ID
    /// </summary>
    public override void InitComponent()
    {
        /***************(初始化静态数据)！！！*******************/
        StaticPlayerPrefs.GetPlayerPrefs();

        // The play transition fades the CanvasGroup on this page root, so that component must
        // exist on the HomePage object itself.
        _RectTransform_HomePage = transform.Find(_str_Transform_HomePage).GetComponent<RectTransform>();
        _CanvasGroup_HomePage = _RectTransform_HomePage.GetComponent<CanvasGroup>();

        _Button_Btn_Play = transform.Find(_str_Button_Btn_Play).GetComponent<Button>();
        _Button_Btn_Rank = transform.Find(_str_Button_Btn_Rank).GetComponent<Button>();
        _Button_Btn_VoiceGroup = transform.Find(_str_Button_Btn_VoiceGroup).GetComponent<Button>();
        _Button_Btn_Share = transform.Find(_str_Button_Btn_Share).GetComponent<Button>();
        _Button_Btn_NoAds = transform.Find(_str_Button_Btn_NoAds).GetComponent<Button>();

        _RectTransform_ShopPanel = transform.Find(_str_Transform_ShopPanel).GetComponent<RectTransform>();
        _Button_Btn_ExitShop = transform.Find(_str_Button_Btn_ExitShop).GetComponent<Button>();
        _Button_Btn_UnLockNextLevel = transform.Find(_str_Button_Btn_UnLockNextLevel).GetComponent<Button>();
        _Button_Btn_UnLockAllLevel = transform.Find(_str_Button_Btn_UnLockAllLevel).GetComponent<Button>();
        _Button_Btn_RemoveAds = transform.Find(_str_Button_Btn_RemoveAds).GetComponent<Button>();
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    public override void BindingEvent()
    {
        SetVoiceBtn();//一进入首页要设置声音按钮的状态
        // Each listener is added once here; calling BindingEvent a second time would register
        // every handler twice.
        _Button_Btn_Play.onClick.AddListener(Button_Btn_Play_onClick);
        _Button_Btn_Rank.onClick.AddListener(Button_Btn_Rank_onClick);
        _Button_Btn_VoiceGroup.onClick.AddListener(Button_Btn_VoiceGroup_onClick);
        _Button_Btn_Share.onClick.AddListener(Button_Btn_Share_onClick);
        _Button_Btn_NoAds.onClick.AddListener(Button_Btn_NoAds_onClick);
        _Button_Btn_ExitShop.onClick.AddListener(Button_Btn_ExitShop_onClick);
        _Button_Btn_UnLockNextLevel.onClick.AddListener(Button_Btn_UnLockNextLevel_onClick);
        _Button_Btn_UnLockAllLevel.onClick.AddListener(Button_Btn_UnLockAllLevel_onClick);
        _Button_Btn_RemoveAds.onClick.AddListener(Button_Btn_RemoveAds_onClick);
    }

    /// <summary>
    /// 页面显示之前做的操作
    /// </summary>
    public override void BeforeShow()
    {
        SetVoiceBtn();//一进入首页要设置声音按钮的状态
    }
    #endregion


    #region 首页的具体按钮的逻辑
    [HideInInspector]
    public bool isAnyBtnDown = false;//判断是否点击了首页的任何按钮，如果点击就设置为true，只有isAnyBtnDown == false才允许相应按钮的点击
    private void Button_Btn_Play_onClick()//开始游戏按钮
    {
        if (isAnyBtnDown)
            return;
        // The flag is set before the fade starts and cleared only when the level-select fade-in
        // finishes, so extra taps during the 0.3 s + 0.3 s = 0.6 s of tweening are ignored.
        isAnyBtnDown = true;
        SingleFramework<AudioControl>.Instance.PlayClickAudio();

        //评分
        Rateing.Instance.showRate();

        // The home page fades to alpha 0 over 0.3 s before it is hidden. Only after that does the
        // level-select page appear and fade to alpha 1, because the second tween is started inside
        // the first tween's OnComplete.
        _CanvasGroup_HomePage.DOFade(0, 0.3f).OnComplete(() =>
        {
            Hide();
            BasePager<SelectLevelPager>.Instance.Show();
            BasePager<SelectLevelPager>.Instance._CanvasGroup_Select.DOFade(1, 0.3f).OnComplete(() =>
            {
                // This is the only place the flag is cleared, once the level-select page is fully
                // visible.
                isAnyBtnDown = false;
            });
        });
    }
    private void Button_Btn_Rank_onClick()//排行榜按钮
    {
        if (isAnyBtnDown)
            return;
        // The rank button only checks the flag and never sets it, so it does not lock the other
        // buttons.
        SingleFramework<AudioControl>.Instance.PlayClickAudio();

        GoogleRank.ShowRankUI();
    }
    private void Button_Btn_VoiceGroup_onClick()//声音开关按钮
    {
        if (isAnyBtnDown)
            return;
        SingleFramework<AudioControl>.Instance.PlayClickAudio();

        StaticPlayerPrefs.isVoiceOn = !StaticPlayerPrefs.isVoiceOn;//点击之后不带tolLower的相反的状态
        // bool.ToString gives "True" or "False", so lowercasing stores "true" or "false".
        PlayerPrefs.SetString(StaticPlayerPrefs.Hw_AudioControl, StaticPlayerPrefs.isVoiceOn.ToString().ToLower());//但是这里要用ToLower()
        SetVoiceBtn();
    }
    private void Button_Btn_Share_onClick()//分享按钮
    {
        if (isAnyBtnDown)
            return;
        SingleFramework<AudioControl>.Instance.PlayClickAudio();

        // Builds an Android ACTION_SEND intent that carries a plain-text link, then starts it from
        // the Unity player's current activity. These AndroidJavaClass calls only resolve in the
        // Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=com.draralor.pixeltap");

        intentObject.Call<AndroidJavaObject>("setType", "text/plain");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
    private void Button_Btn_NoAds_onClick()//非广告按钮
    {
        if (isAnyBtnDown)
            return;
        SingleFramework<AudioControl>.Instance.PlayClickAudio();

        // Opening the shop does not set isAnyBtnDown, so the home buttons behind it stay active.
        _RectTransform_ShopPanel.gameObject.SetActive(true);//打开Shop界面
    }
    /// <summary>
    /// The exit and purchase handlers below have no isAnyBtnDown check and respond even during the
    /// play transition.
    /// </summary>
    private void Button_Btn_ExitShop_onClick()//Shop界面推出按钮      
    {
        SingleFramework<AudioControl>.Instance.PlayClickAudio();

        _RectTransform_ShopPanel.gameObject.SetActive(false);//关闭Shop界面
    }
    private void Button_Btn_UnLockNextLevel_onClick()//内购解锁下一关按钮   
    {
        SingleFramework<AudioControl>.Instance.PlayClickAudio();

        // This button shows a video ad through VideoADController; it does not start a store
        // purchase.
        VideoADController.instance.ShowVideoAd();
    }
    private void Button_Btn_UnLockAllLevel_onClick()//内购解锁全部关卡按钮        
    {
        SingleFramework<AudioControl>.Instance.PlayClickAudio();

        // A new Purchaser is created on each tap, and the page keeps no reference to it or any
        // result from it.
        Purchaser p = new Purchaser();
        p.BuyProduct_UnLockAllLevel();
    }
    private void Button_Btn_RemoveAds_onClick()//内购去广告按钮         
    {
        SingleFramework<AudioControl>.Instance.PlayClickAudio();

        Purchaser p = new Purchaser();
        p.BuyProduct_RemoveAD();
    }
    /// <summary>
    /// Child 0 of the sound button is the "on" icon and child 1 the "off" icon. The button's
    /// hierarchy must keep exactly this order, and exactly one of the two is active at a time.
    /// </summary>
    private void SetVoiceBtn()//设置声音按钮
    {
        if (StaticPlayerPrefs.isVoiceOn)
        {
            _Button_Btn_VoiceGroup.transform.GetChild(0).gameObject.SetActive(true);
            _Button_Btn_VoiceGroup.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            _Button_Btn_VoiceGroup.transform.GetChild(0).gameObject.SetActive(false);
            _Button_Btn_VoiceGroup.transform.GetChild(1).gameObject.SetActive(true);
        }
    }
    #endregion
}
