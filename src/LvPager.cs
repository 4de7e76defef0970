/*
 * Runs one level scene's HUD and its win and loss flow. InitComponent reads the level number from
 * the active scene name and looks up every UI element by path. BindingEvent then wires the buttons
 * and fills the level and play-count labels. Update scrolls the move panel left only while the
 * game has begun and is not won, lost or paused, so those four flags are the state shared by the
 * click handlers, the result coroutines and the frame loop. GameVictory and GameDefeated set their
 * flag, wait briefly and open the matching result panel, whose buttons replay, advance or leave
 * the scene.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LvPager : BasePager<LvPager> {

    /// <summary>
    /// 移动速度
    /// </summary>
    public float moveSpeed;

    /// <summary>
    /// 已玩次数
    /// </summary>
    private Text _Text_playedNumber;
    /// <summary>
    /// Each path is relative to this pager's transform and must match the hierarchy exactly,
    /// because InitComponent chains GetComponent onto Transform.Find, which returns null when
    /// nothing is found.
    /// </summary>
    private const string _str_Text_PlayedNumber = "LvPage/Cell2/Text_PlayedNumber";

    /// <summary>
    /// 当前关卡
    /// </summary>
    private Text _Text_NowLevel;
    private const string _str_Text_NowLevel = "LvPage/Cell2/Text_NowLevel";

    /// <summary>
    /// 暂停按钮
    /// </summary>
    private Button _Button_Btn_Pause;
    private const string _str_Button_Btn_Pause = "LvPage/Cell2/Btn_Pause";

    //移动点板面
    private RectTransform _RectTransform_MovePanel;
    private const string _str_GameObject_MovePanel = "LvPage/Cell5/Mask_Bg/MovePanel";

    /// <summary>
    /// 开始游戏遮罩按钮
    /// </summary>
    private Button _Button_BeginGame;
    private const string _str_Button_FirstPanel = "LvPage/BeginGameBtn";

    /// <summary>
    /// 暂停游戏界面
    /// </summary>
    private Transform _Transform_PausePanel;
    private const string _str_Image_PausePanel = "LvPage/PausePanel";
    /// <summary>
    /// 开关声音
    /// </summary>
    private Button _Button_Btn_Voice;
    private const string _str_Button_Btn_Voice = "LvPage/PausePanel/Image_Bg/Btn_Voice";
    /// <summary>
    /// 继续游戏
    /// </summary>
    private Button _Button_Btn_Continue;
    private const string _str_Button_Btn_Continue = "LvPage/PausePanel/Image_Bg/Btn_Continue";
    /// <summary>
    /// 返回主菜单
    /// </summary>
    private Button _Button_Btn_Home;
    private const string _str_Button_Btn_Home = "LvPage/PausePanel/Image_Bg/Btn_Home";

    /// <summary> 
    /// 胜利结算界面
    /// </summary>
    private Transform _Transform_VictoryPanel;
    private const string _str_Image_VictoryPanel = "LvPage/VictoryPanel";
    //查看排名
    private Button _Button_Btn_V_Rank;
    private const string _str_Button_Btn_V_Rank = "LvPage/VictoryPanel/Image_Bg/Btn_V_Rank";
    //进入下一关
    private Button _Button_Btn_V_NextLevel;
    private const string _str_Button_Btn_V_NextLevel = "LvPage/VictoryPanel/Image_Bg/Btn_V_NextLevel";
    //返回主菜单
    private Button _Button_Btn_V_Home;
    private const string _str_Button_Btn_V_Home = "LvPage/VictoryPanel/Image_Bg/Btn_V_Home";
    //查看排名
    private Button _Button_Btn_V_Rank_Removeads;
    /// <summary>
    /// The Image_RemoveADS buttons mirror the Image_Bg ones and are bound to the same handlers.
    /// SetDefetedAndVictoryPanel picks by child index which of the two layouts animates.
    /// </summary>
    private const string _str_Button_Btn_V_Rank_Removeads = "LvPage/VictoryPanel/Image_RemoveADS/Btn_V_Rank";
    //进入下一关
    private Button _Button_Btn_V_NextLevel_Removeads;
    private const string _str_Button_Btn_V_NextLevel_Removeads = "LvPage/VictoryPanel/Image_RemoveADS/Btn_V_NextLevel";
    //返回主菜单
    private Button _Button_Btn_V_Home_Removeads;
    private const string _str_Button_Btn_V_Home_Removeads = "LvPage/VictoryPanel/Image_RemoveADS/Btn_V_Home";

    /// <summary>
    /// 失败界面
    /// </summary>
    private Transform _Transform_DefeatedPanel;
    private const string _str_Image_DefeatedPanel = "LvPage/DefeatedPanel";
    //查看排名
    private Button _Button_Btn_D_Rank;
    private const string _str_Button_Btn_D_Rank = "LvPage/DefeatedPanel/Image_Bg/Btn_D_Rank";
    //重新此关
    private Button _Button_Btn_D_NowLevel;
    /// <summary>
    /// Despite the D_NextLevel in this path, the button found here is bound to
    /// Button_Btn_D_NowLevel_onClick, which replays the current scene.
    /// </summary>
    private const string _str_Button_Btn_D_NextLevel = "LvPage/DefeatedPanel/Image_Bg/Btn_D_NextLevel";
    //返回主菜单
    private Button _Button_Btn_D_Home;
    private const string _str_Button_Btn_D_Home = "LvPage/DefeatedPanel/Image_Bg/Btn_D_Home";
    //查看排名
    private Button _Button_Btn_D_Rank_Removeads;
    private const string _str_Button_Btn_D_Rank_Removeads = "LvPage/DefeatedPanel/Image_RemoveADS/Btn_D_Rank";
    //重新此关
    private Button _Button_Btn_D_NowLevel_Removeads;
    private const string _str_Button_Btn_D_NextLevel_Removeads = "LvPage/DefeatedPanel/Image_RemoveADS/Btn_D_NextLevel";
    //返回主菜单
    private Button _Button_Btn_D_Home_Removeads;
    private const string _str_Button_Btn_D_Home_Removeads = "LvPage/DefeatedPanel/Image_RemoveADS/Btn_D_Home";

    //是否开始游戏
    [HideInInspector]
    public bool isBeginGame;

    /// <summary>
    /// 是否游戏胜利
    /// </summary>
    [HideInInspector]
    public bool isVictory;

    /// <summary>
    /// 是否游戏失败
    /// </summary>
    [HideInInspector]
    public bool isDefeated;

    //是否暂停游戏
    [HideInInspector]
    public bool isPause;

    //获取场景
    Scene scene;
    /// <summary>
    /// 当前场景关卡
    /// </summary>
    int _scenelevel;

    /// <summary>
    /// Keeps a color across UpdateColor iterations, so each even-indexed child reuses the color
    /// picked for the odd child before it.
    /// </summary>
    Color _TempColor;

    public override int pagerID {
        get { return (int)PagerID.LvPagerID; }
    }

    public override void InitComponent() {
        // Must run before the lookups and before BindingEvent. The level label, the play count and
        // the next-level name all use _scenelevel, and the retry handler uses the scene captured
        // here.
        GetSceneLevel();
        _Text_playedNumber = transform.Find(_str_Text_PlayedNumber).GetComponent<Text>();
        _Text_NowLevel = transform.Find(_str_Text_NowLevel).GetComponent<Text>();
        _Button_Btn_Pause = transform.Find(_str_Button_Btn_Pause).GetComponent<Button>();
        _RectTransform_MovePanel = transform.Find(_str_GameObject_MovePanel).GetComponent<RectTransform>();
        _Button_BeginGame = transform.Find(_str_Button_FirstPanel).GetComponent<Button>();
        _Transform_PausePanel = transform.Find(_str_Image_PausePanel);
        _Button_Btn_Voice = transform.Find(_str_Button_Btn_Voice).GetComponent<Button>();
        _Button_Btn_Continue = transform.Find(_str_Button_Btn_Continue).GetComponent<Button>();
        _Button_Btn_Home = transform.Find(_str_Button_Btn_Home).GetComponent<Button>();
        _Transform_VictoryPanel = transform.Find(_str_Image_VictoryPanel);
        _Button_Btn_V_Rank = transform.Find(_str_Button_Btn_V_Rank).GetComponent<Button>();
        _Button_Btn_V_NextLevel = transform.Find(_str_Button_Btn_V_NextLevel).GetComponent<Button>();
        _Button_Btn_V_Home = transform.Find(_str_Button_Btn_V_Home).GetComponent<Button>();
        _Transform_DefeatedPanel = transform.Find(_str_Image_DefeatedPanel);
        _Button_Btn_D_Rank = transform.Find(_str_Button_Btn_D_Rank).GetComponent<Button>();
        _Button_Btn_D_NowLevel = transform.Find(_str_Button_Btn_D_NextLevel).GetComponent<Button>();
        _Button_Btn_D_Home = transform.Find(_str_Button_Btn_D_Home).GetComponent<Button>();

        // Both result layouts are looked up whatever the ads setting is, so both must exist in the
        // hierarchy.
        _Button_Btn_V_Rank_Removeads = transform.Find(_str_Button_Btn_V_Rank_Removeads).GetComponent<Button>();
        _Button_Btn_V_NextLevel_Removeads = transform.Find(_str_Button_Btn_V_NextLevel_Removeads).GetComponent<Button>();
        _Button_Btn_V_Home_Removeads = transform.Find(_str_Button_Btn_V_Home_Removeads).GetComponent<Button>();

        _Button_Btn_D_Rank_Removeads = transform.Find(_str_Button_Btn_D_Rank_Removeads).GetComponent<Button>();
        _Button_Btn_D_NowLevel_Removeads = transform.Find(_str_Button_Btn_D_NextLevel_Removeads).GetComponent<Button>();
        _Button_Btn_D_Home_Removeads = transform.Find(_str_Button_Btn_D_Home_Removeads).GetComponent<Button>();
    }
    /// <summary>
    /// Uses every field filled by InitComponent, so it must be called after it.
    /// </summary>
    public override void BindingEvent() {
        _Button_Btn_Pause.onClick.AddListener(Button_Btn_Pause_onClick);
        _Button_BeginGame.onClick.AddListener(Button_FirstPanel_onClick);

        _Button_Btn_Voice.onClick.AddListener(Button_Btn_Voice_onClick);
        _Button_Btn_Continue.onClick.AddListener(Button_Btn_Continue_onClick);
        _Button_Btn_Home.onClick.AddListener(Button_Btn_Home_onClick);

        _Button_Btn_V_Rank.onClick.AddListener(Button_Btn_V_Rank_onClick);
        _Button_Btn_V_NextLevel.onClick.AddListener(Button_Btn_V_NextLevel_onClick);
        _Button_Btn_V_Home.onClick.AddListener(Button_Btn_V_Home_onClick);

        _Button_Btn_D_Rank.onClick.AddListener(Button_Btn_D_Rank_onClick);
        _Button_Btn_D_NowLevel.onClick.AddListener(Button_Btn_D_NowLevel_onClick);
        _Button_Btn_D_Home.onClick.AddListener(Button_Btn_D_Home_onClick);

        // Both layouts route to the same handlers, so the buttons behave the same whichever layout
        // the ads setting shows.
        _Button_Btn_V_Rank_Removeads.onClick.AddListener(Button_Btn_V_Rank_onClick);
        _Button_Btn_V_NextLevel_Removeads.onClick.AddListener(Button_Btn_V_NextLevel_onClick);
        _Button_Btn_V_Home_Removeads.onClick.AddListener(Button_Btn_V_Home_onClick);

        _Button_Btn_D_Rank_Removeads.onClick.AddListener(Button_Btn_D_Rank_onClick);
        _Button_Btn_D_NowLevel_Removeads.onClick.AddListener(Button_Btn_D_NowLevel_onClick);
        _Button_Btn_D_Home_Removeads.onClick.AddListener(Button_Btn_D_Home_onClick);

        //更新显示关卡
        _Text_NowLevel.text = "Lv " + _scenelevel;
        //获取关卡已玩次数
        StaticPlayerPrefs.NowLevelPlayedNumber(_scenelevel, PlayedNumberState.getNumber);
        // Shows the count as stored before this play; SetDefetedAndVictoryPanel sends addOne
        // only when a result panel opens.
        _Text_playedNumber.text = StaticPlayerPrefs.lvPlayedNumber.ToString();

        // Colors the move panel's children once per scene load. Update only moves the panel and
        // never recolors it.
        UpdateColor();
    }


    private void Update() {
        // Any one of these flags freezes the panel. The result coroutines set isVictory or
        // isDefeated before they wait, so scrolling stops before the result panel appears.
        if (!isBeginGame || isVictory || isDefeated || isPause) {
            return;
        }

        // Moves the panel left by moveSpeed local units per second, whatever the frame rate. For
        // example, with moveSpeed 300 and a 60 fps frame (deltaTime about 0.0167) each step is
        // about 5 units. Nothing bounds the position, so the panel keeps moving until a flag stops
        // it.
        _RectTransform_MovePanel.transform.localPosition -= new Vector3(Time.deltaTime * moveSpeed, 0, 0);
    }

    /// <summary>
    /// 更新移动的颜色
    /// </summary>
    void UpdateColor() {
        // Runs from index 1 up to the second-to-last child, so the first and last children keep
        // their colors. A new color is drawn on each odd index and reused on the next even one, so
        // children pair up. With 6 children, 1 and 2 get color A, 3 and 4 get color B, and 0 and 5
        // are untouched. With fewer than three children the loop does nothing. Each child in range
        // must carry an Image.
        for (int i = 1; i < _RectTransform_MovePanel.transform.childCount - 1; i++) {
            if (i % 2 != 0) {
                _TempColor = ColorsHandler.instance.GetRandomColor();
            }
            _RectTransform_MovePanel.transform.GetChild(i).GetComponent<Image>().color = _TempColor;
        }
    }

    /// <summary>
    /// 获取场景关卡
    /// </summary>
    void GetSceneLevel() {
        scene = SceneManager.GetActiveScene();
        // Expects a name such as LV_7, from which the part after the first underscore is parsed as
        // 7. A name with no underscore throws IndexOutOfRangeException, and a non-numeric second
        // part makes int.Parse throw FormatException.
        string[] _names = scene.name.Split('_');
        _scenelevel = int.Parse(_names[1]);
    }

    /// <summary>
    /// 游戏胜利
    /// </summary>
    public IEnumerator GameVictory() {
        // These iterators run only when driven as coroutines, for example through StartCoroutine.
        // The flag is set before the wait so Update stops at once, and the level is recorded as
        // completed before the panel opens.
        isVictory = true;
        StaticPlayerPrefs.UpdateLevelState(_scenelevel, StaticPlayerPrefs.lvState_completePlay);
        // WaitForSeconds counts scaled time, so the panel opens 0.1 s later only while
        // Time.timeScale is above zero.
        yield return new WaitForSeconds(0.1f);
        SetDefetedAndVictoryPanel(true);
    }
    /// <summary>
    /// 游戏失败
    /// </summary>
    public IEnumerator GameDefeated() {
        isDefeated = true;
        // Plays PlayeOtherAudio at the moment of defeat. The 1.2 s wait that follows is longer
        // than victory's 0.1 s before the same panel routine runs.
        SingleFramework<AudioControl>.Instance.PlayeOtherAudio();
        yield return new WaitForSeconds(1.2f);
        SetDefetedAndVictoryPanel(false);
    }

    /// <summary>
    /// 设置胜利与失败界面
    /// </summary>
    void SetDefetedAndVictoryPanel(bool isSuccess) {
        // These steps are shared by both outcomes: background music stops, ShowInterADsCount is
        // called, and the play count goes up once per finished attempt, won or lost.
        SingleFramework<AudioControl>.Instance.StopBGAudio();
        StaticPlayerPrefs.ShowInterADsCount();
        StaticPlayerPrefs.NowLevelPlayedNumber(_scenelevel, PlayedNumberState.addOne);
        if (isSuccess) {
            //成功播放胜利音效
            SingleFramework<AudioControl>.Instance.PlayVictoryAudio();
            _Transform_VictoryPanel.gameObject.SetActive(true);
            // Child 1 of the result panel animates when ads are removed and child 0 otherwise.
            // Child 2 is hidden only after the chosen tween ends.
            if (StaticPlayerPrefs.isRemoveAds)
            {//已移除广告

                // Grows to 1.1 over 0.8 s, then settles back to 1 over 0.5 s, so child 2
                // disappears about 1.3 s after the panel opens.
                _Transform_VictoryPanel.GetChild(1).DOScale(Vector3.one * 1.1f, 0.8f).OnComplete(() => {
                    _Transform_VictoryPanel.GetChild(1).DOScale(Vector3.one, 0.5f).OnComplete(() => {
                        _Transform_VictoryPanel.GetChild(2).gameObject.SetActive(false);
                    });
                });
            }
            else
            {//没有移除广告

                _Transform_VictoryPanel.GetChild(0).DOScale(Vector3.one * 1.1f, 0.8f).OnComplete(() =>
                {
                    _Transform_VictoryPanel.GetChild(0).DOScale(Vector3.one, 0.5f).OnComplete(() => {
                        _Transform_VictoryPanel.GetChild(2).gameObject.SetActive(false);
                    });
                });
            }

        }
        else {
            //播放失败音效
            SingleFramework<AudioControl>.Instance.PlayDefeatedAudio();
            _Transform_DefeatedPanel.gameObject.SetActive(true);
            if (StaticPlayerPrefs.isRemoveAds)
            {//已移除广告
                // Defeat uses a single 0.8 s tween to scale one, so any visible growth depends on
                // the child's starting scale in the scene. Child 2 hides after those 0.8 s.
                _Transform_DefeatedPanel.GetChild(1).DOScale(Vector3.one, 0.8f).OnComplete(() => {
                    _Transform_DefeatedPanel.GetChild(2).gameObject.SetActive(false);
                });
            }
            else
            {//没有移除广告
                _Transform_DefeatedPanel.GetChild(0).DOScale(Vector3.one, 0.8f).OnComplete(() => {
                    _Transform_DefeatedPanel.GetChild(2).gameObject.SetActive(false);
                });
            }

        }
    }

    #region  点击事件
    //暂停游戏
    void Button_Btn_Pause_onClick() {
        SingleFramework<AudioControl>.Instance.PlayClickAudio();
        SingleFramework<AudioControl>.Instance.PauseBGAudio();
        // Stops Update from moving the panel. PlayerControl receives its own pause call, and
        // SetSountState syncs the voice icon before the panel is shown.
        isPause = true;
        //游戏暂停
        SingleFramework<PlayerControl>.Instance.GamePause();
        SetSountState();
        _Transform_PausePanel.gameObject.SetActive(true);
    }

    //开始游戏
    void Button_FirstPanel_onClick() {
        // The guard makes the start button one-shot, so later clicks are ignored.
        if (!isBeginGame) {
            SingleFramework<AudioControl>.Instance.PlayClickAudio();
            SingleFramework<AudioControl>.Instance.PlayBGAudio();
            _Button_BeginGame.gameObject.SetActive(false);
            isBeginGame = true;

            //开始游戏了
            SingleFramework<PlayerControl>.Instance.BeginGame();
        }
    }

    //开关声音
    void Button_Btn_Voice_onClick() {
        SingleFramework<AudioControl>.Instance.PlayClickAudio();
        // Flips the flag and stores it as the lowercase text true or false, because bool.ToString
        // yields True or False before ToLower.
        StaticPlayerPrefs.isVoiceOn = !StaticPlayerPrefs.isVoiceOn;
        PlayerPrefs.SetString(StaticPlayerPrefs.Hw_AudioControl, StaticPlayerPrefs.isVoiceOn.ToString().ToLower());
        SetSountState();
    }
    //继续游戏
    void Button_Btn_Continue_onClick() {
        SingleFramework<AudioControl>.Instance.PlayClickAudio();
        SingleFramework<AudioControl>.Instance.PlayBGAudio();
        // Clears only isPause and leaves isBeginGame set, so scrolling resumes on the next frame.
        isPause = false;
        //游戏继续
        SingleFramework<PlayerControl>.Instance.GameContinue();
        _Transform_PausePanel.gameObject.SetActive(false);
    }

    //返回主菜单
    void Button_Btn_Home_onClick() {
        SingleFramework<AudioControl>.Instance.PlayClickAudio();
        SceneManager.LoadScene("Home");
    }


    //查看排名
    void Button_Btn_V_Rank_onClick() {
        SingleFramework<AudioControl>.Instance.StopVictoryAudio();
        SingleFramework<AudioControl>.Instance.PlayClickAudio();
        // Stops the victory sound before the click sound and the rank UI. The result panel is not
        // closed here.
        GoogleRank.ShowRankUI();
    }

    //进入下一关
    public void Button_Btn_V_NextLevel_onClick() {
            SingleFramework<AudioControl>.Instance.StopVictoryAudio();
            SingleFramework<AudioControl>.Instance.PlayClickAudio();
            // LV_32 is treated as the last level: a tip shows for 1.2 s and no scene loads.
            // Otherwise the next name is built from the parsed number, so LV_7 leads to LV_8.
            if (scene.name == "LV_32")
            {
                SingleFrameworkWithPrefab<ShowTip>.Instance.ShowMessageDelayHide("All levels have been unlocked", 1.2f);
            }
            else
            {
                SceneManager.LoadScene("LV_" + (_scenelevel + 1));
                Debug.Log("胜利进入下一关");
            }
    }

    //返回主菜单
    void Button_Btn_V_Home_onClick() {
        SingleFramework<AudioControl>.Instance.StopVictoryAudio();
        SingleFramework<AudioControl>.Instance.PlayClickAudio();
        SceneManager.LoadScene("Home");
        Debug.Log("胜利返回主菜单");
    }

    //查看排名
    void Button_Btn_D_Rank_onClick() {
        SingleFramework<AudioControl>.Instance.StopDefeatedAudio();
        SingleFramework<AudioControl>.Instance.PlayClickAudio();
        GoogleRank.ShowRankUI();
    }

    //重新此关
    public void Button_Btn_D_NowLevel_onClick() {
            SingleFramework<AudioControl>.Instance.StopDefeatedAudio();
            SingleFramework<AudioControl>.Instance.PlayClickAudio();
            // Loads the scene captured in GetSceneLevel by its own name, restarting the level
            // through a fresh load.
            SceneManager.LoadScene(scene.name);
            Debug.Log("失败重新挑战本关");
    }

    //返回主菜单
    void Button_Btn_D_Home_onClick() {
        SingleFramework<AudioControl>.Instance.StopDefeatedAudio();
        SingleFramework<AudioControl>.Instance.PlayClickAudio();
        SceneManager.LoadScene("Home");
        Debug.Log("失败返回主菜单");
    }

    #endregion

 
    void SetSountState() {

        // Child 0 of the voice button is the icon shown while voice is on, and child 1 is the one
        // shown while it is off. Exactly one of them is active after each call.
        if (StaticPlayerPrefs.isVoiceOn) {
            _Button_Btn_Voice.transform.GetChild(0).gameObject.SetActive(true);
            _Button_Btn_Voice.transform.GetChild(1).gameObject.SetActive(false);
        }
        else {
            _Button_Btn_Voice.transform.GetChild(0).gameObject.SetActive(false);
            _Button_Btn_Voice.transform.GetChild(1).gameObject.SetActive(true);
        }
    }
}
