/*
 * Shows a loading screen while a scene loads in the background, with a progress bar, a random tip
 * and a background that is either one random sprite or a cross-fading slideshow. Init must run
 * first: it looks up the UI children, stacks two same-size image layers and fills the sprite
 * queue. AsyncLoadScene starts a load with activation held back, shows the screen and starts the
 * slideshow. Update then moves the displayed percentage toward the real progress one step per
 * frame. At 100 it lets the scene activate and hides the screen once loading is done.
 */
using DG.Tweening;
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : SingleFrameworkWithPrefab<Loading>
{
    private RectTransform RectCanvas;

    private RectTransform LayerTop;
    private RectTransform LayerBottom;

    private Image TopImg;
    private Image BottomImg;

    //滚动条
    private Scrollbar scrollBar;

    private Text ProgressTxt;

    //提示文本
    private Text Tip;
    /// <summary>
    /// Init shows one entry, picked at random.
    /// </summary>
    private List<string> listTips = new List<string>()
    {
        "在技能尚未冷却完全时,也能够拖动瞄准哦~",
        "利用属性相克可以让你在战斗中事半功倍！",        
        "捕捉的怪物中可能会出现资质特别好的那一类哦~",        
        "要合理配置好阵容,才能够在战斗中取得优势",        
        "在尽情奔跑的时候，也别忘记关心精灵的体力值！",        
        "战斗中使用趣味道具也许会起到意想不到的效果。",        
        "没有最强的怪物,只有最强的玩家",        
        "除了使自己的攻击命中，规避对方的攻击同样重要!",        
        "水泡是打乱敌人部署阵型的绝佳利器。",        
        "如果发现BUG，请不要大意的去调戏客服妹妹~"       
    };

    //进度
    private int nowprocess = 100;

    //异步加载场景
    private AsyncOperation asyncOperation;

    //存储精灵图片的池
    //一般会包含当前场景的背景图片和下一个场景的背景图片,如果启动一个场景的时候则播放启动画面的几张图
    public List<Sprite> SpritsPool;

    /// <summary>
    /// When true, all sprites are queued and cycled by PPT; when false, one random sprite is shown
    /// and never changes.
    /// </summary>
    public bool PlayAnimation;

    public override void Init()
    {
        // An empty pool would break both the Dequeue and the Random.Range index below, so Init
        // stops here.
        if (SpritsPool.Count == 0)
        {
            throw new Exception("没有指定图片可以轮播~~~");
        }
        //组件获得
        RectCanvas = GetComponent<RectTransform>();
        scrollBar = transform.Find("Main/Scrollbar").GetComponent<Scrollbar>();
        ProgressTxt = transform.Find("Main/Scrollbar/NumValue").GetComponent<Text>();
        Tip = transform.Find("Main/TipBG/Tip").GetComponent<Text>();

        //底部层与顶层小相等
        LayerTop = transform.Find("Main/BackGround/LayerTop").GetComponent<RectTransform>();
        TopImg = LayerTop.gameObject.GetComponent<Image>();
        LayerBottom = transform.Find("Main/BackGround/LayerBottom").GetComponent<RectTransform>();
        BottomImg = LayerBottom.gameObject.GetComponent<Image>();

        // Sizing both layers to the canvas and centring them makes the top layer fully cover the
        // bottom one, so fading it reveals only the bottom image.
        LayerTop.sizeDelta = LayerBottom.sizeDelta = RectCanvas.sizeDelta;
        LayerTop.localPosition = LayerBottom.localPosition = Vector3.zero;
        LayerTop.SetAsLastSibling();

        if (PlayAnimation)
        {
            //轮播所有图片
            for (int i = 0; i < SpritsPool.Count; i++)
            {
                QueueSprits.Enqueue(SpritsPool[i]);
            }
            // Example with sprites A, B, C: top gets A, bottom gets B, and the queue keeps C for
            // PPT to rotate in.
            TopImg.sprite = QueueSprits.Dequeue();
            //判断一个是否足够
            if (QueueSprits.Count > 0)
            {
                BottomImg.sprite = QueueSprits.Dequeue();
            }
            else
            {
                // With a single sprite the queue is now empty, so both layers share it and the
                // fades show no change.
                BottomImg.sprite = TopImg.sprite;
            }
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so the index stays within
            // 0..Count-1.
            TopImg.sprite = SpritsPool[UnityEngine.Random.Range(0, SpritsPool.Count)];
        }

        //文本设置
        Tip.text = listTips[UnityEngine.Random.Range(0, listTips.Count)];
        Tip.DOColor(new Color32(95, 244, 133, 255), 3);
    }

    //预加载图片进队列
    private Queue<Sprite> QueueSprits = new Queue<Sprite>();

    //参数
    //切换图片的间隔时间
    public float SwitchTime = 0.5f;

    private void StartLoad()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        if (PlayAnimation)
        {
            // The first PPT runs after half a second, then every SwitchTime; each fade also lasts
            // SwitchTime, so one fade ends as the next begins.
            InvokeRepeating("PPT", .5f, SwitchTime);
        }
    }

    /// <summary>
    /// True means the next PPT fades the top layer out; false means it fades it back in.
    /// </summary>
    private bool hidden = true;

    private void StopLoad()
    {
        if (PlayAnimation)
        {
            CancelInvoke("PPT");
        }
        transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Sprites are swapped only on the layer that is currently hidden. Example with queue [C], top
    /// A, bottom B: fading out shows B, then top becomes C and the queue is [A]. Fading in shows C,
    /// then bottom becomes A and the queue is [B].
    /// </summary>
    private void PPT()
    {
        //透明度改变方式切换
        if (hidden)
        {
            TopImg.DOFade(0, SwitchTime)
                .OnComplete(() =>
                {
                    QueueSprits.Enqueue(TopImg.sprite);
                    TopImg.sprite = QueueSprits.Dequeue();
                    hidden = false;
                });
        }
        else
        {
            TopImg.DOFade(1, SwitchTime)
                .OnComplete(() =>
                {
                    QueueSprits.Enqueue(BottomImg.sprite);
                    BottomImg.sprite = QueueSprits.Dequeue();
                    hidden = true;
                });
        }
    }

    void Update()
    {
        if (asyncOperation == null) { return; }

        //因为场景加载通常最大是%90  ，就是加载了仅有%90也是加载完成可以进入了！
        int toProgress;
        // While allowSceneActivation is false, Unity's load progress stops at 0.9, so anything
        // from 0.9 up counts as finished. For example, 0.45 gives 45.
        if (asyncOperation.progress < 0.9f)
        {
            toProgress = (int)(asyncOperation.progress * 100);
        }
        else
        {
            toProgress = 100;
        }

        //当加载完了，滚动条慢慢变化到100%
        if (nowprocess < toProgress)
        {
            // One percent per frame means the bar needs at least 100 frames even if the load is
            // instant.
            nowprocess++;
        }

        ProgressTxt.text = nowprocess + "%";
        scrollBar.size = nowprocess / 100f;

        //加载完成，进入游戏
        if (nowprocess == 100)
        {
            //allowSceneActivation 为true加载场景完成会自动进入游戏场景
            asyncOperation.allowSceneActivation = true;
            if (asyncOperation.isDone)
            {
                StopLoad();
            }
        }
    }

    public void AsyncLoadScene(string sceneName)
    {
        // nowprocess is 100 only before the first load or after a finished one, so calls made
        // during a load are ignored.
        if (nowprocess != 100) { return; }//加载完成重置进度

        nowprocess = 0;
        gameObject.SetActive(true);
        StartLoad();
        StartCoroutine(LoadSceneAsync(sceneName));
    }

    private IEnumerator LoadSceneAsync(string sceneName)
    {
        asyncOperation = SceneManager.LoadSceneAsync(sceneName);
        //禁止自动跳转
        asyncOperation.allowSceneActivation = false;
        // Waits for the operation. It stays pending until Update sets allowSceneActivation.
        yield return asyncOperation;
    }
}
