/*
 * Records pointer strokes as sequences of eight-way direction codes, joins them into strings such
 * as "0_2_4", and looks the strings up in a dictionary that maps gesture names to the strings
 * saved for them. The dictionary is loaded as JSON from a Resources text asset and written back as
 * JSON to iniPath. To collect samples, StartCollectionWithName selects a name and
 * SaveNewRecognitionString adds the latest string under it. Each OnPointerUp filters the raw
 * codes, builds LatelyRecognitionString and sets LatelyResult to the matching name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using LitJson;
using System.IO;

public partial class DrawGesture : SingleFramework<DrawGesture>, IPointerDownHandler, IPointerUpHandler
{
    #region private field

    private LineRenderer lineRenderer;  //线段渲染器
    private bool isDrawing;     //是否正在绘制
    private string iniPath;     //ini文件路径，本demo测试用，可以不用
    private int drawCounter;//绘制线段上的点的数目
    private int GetPointFrequency = 2;  //每隔几个Uppdate取样一次
    private int GetPointUpdateCounter;  //update计数器
    private RectTransform rect;     //线段渲染范围在屏幕界面的rect transform
    private Vector3 DrawPos;    //每个新的线段点的位置
    private Vector3 Direction;  //相邻线段点方向
    /// <summary>
    /// Key used by SaveNewRecognitionString and CheckIsRepeat. It must already be in DicGestures,
    /// which StartCollectionWithName ensures.
    /// </summary>
    private string nowCollectGesturesName;
    //如果不预先缓存一次lst字符串，每次识别时候，都会new一个，会造成卡顿
    private List<Vector3> lstDrawPos3 = new List<Vector3>();    //每个新的线段点的位置
    private List<Vector3> lstDirection = new List<Vector3>();   //相邻线段点方向
    /// <summary>
    /// Raw direction codes of the current stroke, 0 to 7, one per sampled step that moved.
    /// </summary>
    private List<int> lstGesture = new List<int>();
    /// <summary>
    /// Gesture name mapped to every recognition string saved for it.
    /// </summary>
    private Dictionary<string, List<string>> DicGestures = new Dictionary<string, List<string>>();
    #endregion
    #region  public filed
    public string LatelyRecognitionString;  //最近识别的字符串
    public string LatelyResult;     //最近识别的手势结果
    #endregion
    #region  系统预设的手势字符数组
    //preloadChars是我们提前定义好的一些手势，你也可以从GestureSample的ini文件里面把它们取出来，
    //放在字符串数组里面，同样可以实现
    string[] preloadChars = {
                                "h_1",//水平向右-
                                "v_1",//垂直向上|
                                "C",
                                "L",
                                "M",
                                "V",
                                "Z",
                                "WJX"};
    #endregion
    /// <summary>
    /// Seeded with the current millisecond, 0 to 999.
    /// </summary>
    System.Random rand = new System.Random(System.DateTime.Now.Millisecond);
    /// <summary>
    /// 一次识别的识别级别
    /// 级别越低，识别得越快，相应地识别得越不准
    ///
    /// "0_0_0___0_0_0__0"反应该识别字符串在识别过程中，只要出现过"0_0_0"串
    /// 可以修改里面的“0_0_0”越短越快
    /// </summary>
    public int RecognitionLevel = 2;

    #region Mousedown Mouseup事件

    /// <summary>
    /// 当鼠标左占下去后，设置为开始绘画
    /// 一些赋初值的列表变零
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        isDrawing = true;
        // Starting GetPointUpdateCounter at 0 makes the first Update after the press take a sample
        // at once.
        drawCounter = 0;
        GetPointUpdateCounter = 0;
        lstGesture.Clear();
    }
    /// <summary>
    /// 当鼠标左键抬起后，设置为不绘画
    /// 需要将列表清空
    /// 
    /// 添加了一个新的功能：
    /// 将识别出来的结果去前后句标志物，然后存入到识别字符串里面，用下划线分隔
    /// 
    /// 识别后持有一个手势结果，考虑在这里识别
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        isDrawing = false;
        lineRenderer.SetVertexCount(0);
        lstDrawPos3.Clear();
        lstDirection.Clear();
        // The positions are cleared before the next press, keeping lstDrawPos3 in step with
        // drawCounter.
        EndOneGesture(RemoveInvalid(lstGesture));
    }
    #endregion

    #region 功能函数们

    /// <summary>
    /// 清除不需要的数据，具体看方法中内置介绍
    /// 
    /// 
    /// 
    /// </summary>
    /// <param name="OriLst"></param>
    /// <returns></returns>
    private List<int> RemoveInvalid(List<int> OriLst)
    {
        List<int> lstNew = new List<int>();
        /// 如果出现了n个相邻的重复则加入新的列表，当然如果出现插入了别的数方法，则重置
        /// 因为允许存在半个圆，也就是连续允许小于3
        /// 如果允许任意连续n个则写为 (lstGesture[i] == lstGesture[i - 1])
        /// 如果允许精确连续n个，则写为连续
        int counter = 1;
        // Keeps one code per run of equal neighbours that reaches RecognitionLevel. Example at
        // level 2: [0,0,0,2,1,1] gives [0,1]. The lone 2 is dropped, and the third 0 adds nothing
        // more. Two runs of the same code split by another value give two entries. The counter is
        // at least 2 when it is compared, so a level below 2 keeps nothing.
        for (int i = 0; i < OriLst.Count; i++)
        {
            if (i != 0)
            {
                if (OriLst[i] == OriLst[i - 1])
                {
                    counter++;
                    if (counter == RecognitionLevel)
                    {
                        lstNew.Add(OriLst[i]);
                    }
                }
                else
                {
                    counter = 1;
                }
            }
        }
        return lstNew;
    }

    private int CalculateGesture16Part(float Angel)
    {
        // Same scheme with sixteen sectors of 22.5°, each centred on a multiple of 22.5°.
        return (int)(((Angel + 360f / 32) % 360) / (360f / 16));
    }

    private int CalculateGesture8Part(float Angel)
    {
        // Shifts by 22.5° and divides by 45°, so code k is centred on k × 45°, counted
        // anticlockwise from +x. E.g. 0° and 350° give 0, 90° gives 2, and 180° gives 4.
        return (int)(((Angel + 360f / 16) % 360) / (360f / 8));
    }

    /// <summary>
    /// 计算得到两点到原点连线和X轴的夹角
    /// </summary>
    /// <param name="vec3_target"></param>
    /// <returns></returns>
    float GetAngelByTwoVector3(Vector3 vec3_target)
    {
        float res = 0;

        // Returns the direction's angle in the x-y plane as 0 to 360 degrees; z is ignored. E.g.
        // (1,1) gives 45, (-1,1) 135, (-1,-1) 225 and (1,-1) 315. A zero vector falls through
        // every case and gives 0.
        if (vec3_target.x == 0 && vec3_target.y > 0)
        {
            res = 90;
        }
        else if (vec3_target.x == 0 && vec3_target.y < 0)
        {
            res = 270;
        }
        else if (vec3_target.y == 0 && vec3_target.x > 0)
        {
            res = 0;
        }
        else if (vec3_target.y == 0 && vec3_target.x < 0)
        {
            res = 180;
        }
        else if (vec3_target.x > 0 && vec3_target.y > 0)
        {
            res = Mathf.Atan(Mathf.Abs(vec3_target.y) / Mathf.Abs(vec3_target.x)) * 180 / Mathf.PI;
        }
        else if (vec3_target.x < 0 && vec3_target.y > 0)
        {
            res = 180 - (Mathf.Atan(Mathf.Abs(vec3_target.y) / Mathf.Abs(vec3_target.x)) * 180 / Mathf.PI);
        }
        else if (vec3_target.x < 0 && vec3_target.y < 0)
        {
            res = 180 + (Mathf.Atan(Mathf.Abs(vec3_target.y) / Mathf.Abs(vec3_target.x)) * 180 / Mathf.PI);
        }
        else if (vec3_target.x > 0 && vec3_target.y < 0)
        {
            res = 360 - (Mathf.Atan(Mathf.Abs(vec3_target.y) / Mathf.Abs(vec3_target.x)) * 180 / Mathf.PI);
        }
        return res;
    }

    private Dictionary<string, List<string>> LoadGesturesFromINI()
    {
        string jsonstr = (Resources.Load("GESTURECOOLINI") as TextAsset).text;
        // The asset holds a JSON object mapping each name to an array of strings. A null result
        // becomes an empty dictionary.
        var res = JsonMapper.ToObject<Dictionary<string, List<string>>>(jsonstr);
        if (res == null)
        {
            res = new Dictionary<string, List<string>>();
        }
        return res;
    }

    public void SaveGesturesToINI()
    {
        string jsonstr = JsonMapper.ToJson(DicGestures);
        // Overwrites the whole file with every name and string in memory.
        File.WriteAllText(iniPath, jsonstr);
        SingleFrameworkWithPrefab<ShowTip>.Instance.ShowMessage("写入到配置文件成功~~~", 2);


    }

    public void StartCollectionWithName(string GestureName)
    {
        nowCollectGesturesName = GestureName;
        // An existing name keeps its earlier samples; new ones are appended.
        if (!DicGestures.ContainsKey(GestureName))
        {
            DicGestures.Add(GestureName, new List<string>());
        }
        SingleFrameworkWithPrefab<ShowTip>.Instance.ShowMessage("开始采集 "+ GestureName+" 手势~~~", 2);

    }

    public void EndOneGesture(List<int> lst)
    {
        LatelyRecognitionString = string.Empty;
        LatelyResult = string.Empty;
        for (int i = 0; i < lst.Count; i++)
        {
            // Example: [0,2,4] gives "0_2_4_", and the trim gives "0_2_4". An empty list gives an
            // empty string.
            LatelyRecognitionString += lst[i].ToString() + "_";
        }
        LatelyRecognitionString = LatelyRecognitionString.TrimEnd('_');
        LatelyResult = GetResultByRecos(LatelyRecognitionString);
        Debug.Log(LatelyRecognitionString + "    " + LatelyResult);
    }

    public bool SaveNewRecognitionString(string RecString)
    {
        // Duplicates are only checked under the current name. The same string saved under two
        // names resolves to whichever GetResultByRecos meets first.
        if (CheckIsRepeat(RecString))
        {
            SingleFrameworkWithPrefab<ShowTip>.Instance.ShowMessage("未保存,存在重复项了~~~", 2);
            return false;
        }
        //如果重复则不保存
        DicGestures[nowCollectGesturesName].Add(RecString);
        SingleFrameworkWithPrefab<ShowTip>.Instance.ShowMessage("保存成功~~~", 2);
        return true;
        
    }
    private bool CheckIsRepeat(string RecognitionString)
    {
        for (int i = 0; i < DicGestures[nowCollectGesturesName].Count; i++)
        {
            if (RecognitionString == DicGestures[nowCollectGesturesName][i])
            {
                return true;
            }
        }
        return false;
    }

    public string GetRandomChar()
    {
        // The upper bound is exclusive, so any of the preset names can come out.
        int tmp = rand.Next(0, preloadChars.Length);
        return preloadChars[tmp];
    }


    /// <summary>
    /// 得到结果字符对应的识别字符串组
    /// 从字符得到这个字符对应的多个识别字符串
    /// 实际上是为了测试排序效率
    /// 
    /// 主要用于测试排序效率，返回一个字符对应的识别字符串列表
    /// 识别字符串为手势序列转换后的字符串
    /// </summary>
    /// <param name="resultChar"></param>
    /// <returns></returns>
    public List<string> GetLstRecosStringByResultChar(string resultChar)
    {
        // Throws KeyNotFoundException for a name that is not in the dictionary.
        return DicGestures[resultChar];
    }

    /// <summary>
    /// 根据识别字符串来得到结果字符
    /// 这也需要显示
    /// </summary>
    /// <param name="recoString">识别字符串</param>
    /// <returns></returns>
    public string GetResultByRecos(string recoString)
    {
        // Scans every saved string in dictionary order and returns the first exact match. With no
        // match it returns the fixed unknown-gesture text.
        foreach (var item in DicGestures)
        {
            foreach (var item_lst in item.Value)
            {
                if (item_lst == recoString)
                {
                    return item.Key;
                }
            }
        }
        return "未知手势~";
    }

    #endregion
}
