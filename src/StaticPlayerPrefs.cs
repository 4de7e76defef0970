/*
 * Holds saved progress and settings in static fields backed by PlayerPrefs keys. GetPlayerPrefs
 * seeds defaults for 32 levels and loads the counters, the audio flag and the ads flag. The other
 * methods update level states, unlock levels, count plays and space out interstitial ads. Each
 * level's state is stored under Hw_LvState plus the level number and holds one of the three
 * lvState strings that LevelItem.InitInfo reads. unLockLevel is the next level number expected to
 * unlock, and completeLevelNumber counts distinct completed levels.
 */
using UnityEngine;

public class StaticPlayerPrefs : MonoBehaviour
{
    public static string AsyncLoad_LevelName = "Home";

    public static string Hw_UnLockLevel = "_unLockLevel";
    public static int unLockLevel;

    public static string Hw_LvState = "_lvState_";
    public static string lvState_Lock = "_lockLevel";
    public static string lvStat_nowPlay = "_nowPlayLevel";
    public static string lvState_completePlay = "_completePlayLevel";


    public static string Hw_AudioControl = "_audioControl";
    public static bool isVoiceOn;


    public static string Hw_LvPlayedNumber = "_lvPlayedNumber_";
    public static int lvPlayedNumber;

    public static int interstitialAdCount = 2;
    public static int interstitialAdTemp;

    public static string Hw_isRemoveAds = "_isRemoveAds";
    public static bool isRemoveAds;

    public static string Hw_completeLevelNumber = "_completeLevelNumber";
    public static int completeLevelNumber;


    public static void GetPlayerPrefs()
    {
        for (int i = 1; i <= 32; i++)
        {
            if (!PlayerPrefs.HasKey(Hw_LvState + i))
            {
                // On first run, level 1 becomes the current level and levels 2-32 are locked; keys
                // that already exist are left untouched.
                if (i != 1)
                {
                    PlayerPrefs.SetString(Hw_LvState + i, lvState_Lock);
                }
                else
                {
                    PlayerPrefs.SetString(Hw_LvState + i, lvStat_nowPlay);
                }
            }

            if (!PlayerPrefs.HasKey(Hw_LvPlayedNumber + i))
            {
                PlayerPrefs.SetInt(Hw_LvPlayedNumber + i, lvPlayedNumber);
            }
        }

        if (PlayerPrefs.HasKey(Hw_completeLevelNumber))
        {
            StaticPlayerPrefs.completeLevelNumber = PlayerPrefs.GetInt(Hw_completeLevelNumber);
        }
        else
        {
            PlayerPrefs.SetInt(Hw_completeLevelNumber, completeLevelNumber);
        }

        //Hw_UnLockLevel
        if (PlayerPrefs.HasKey(Hw_UnLockLevel))
        {
            StaticPlayerPrefs.unLockLevel = PlayerPrefs.GetInt(Hw_UnLockLevel);
        }
        else
        {
            // Defaults to 2 because level 1 starts unlocked, so completing level 1 is what unlocks
            // level 2.
            StaticPlayerPrefs.unLockLevel = 2;
            PlayerPrefs.SetInt(Hw_UnLockLevel, unLockLevel);
        }


        //开启关闭音效
        if (PlayerPrefs.HasKey(Hw_AudioControl))
        {
            string _result = PlayerPrefs.GetString(Hw_AudioControl);
            // A stored value other than "false" or "true" leaves isVoiceOn at whatever it already
            // was.
            if (_result == "false")
            {
                StaticPlayerPrefs.isVoiceOn = false;
            }
            else if (_result == "true")
            {
                StaticPlayerPrefs.isVoiceOn = true;
            }
        }
        else
        {
            PlayerPrefs.SetString(Hw_AudioControl, "true");
            StaticPlayerPrefs.isVoiceOn = true;
        }

        if (!CPlayerPrefs.HasKey(StaticPlayerPrefs.Hw_isRemoveAds))
        {
            CPlayerPrefs.SetBool(StaticPlayerPrefs.Hw_isRemoveAds, isRemoveAds);
        }
        else
        {
            isRemoveAds = CPlayerPrefs.GetBool(StaticPlayerPrefs.Hw_isRemoveAds,false);
        }

        
    }


    public static float DragPanelDistance
    {
        // The swipe threshold is 20% of screen width, e.g. 216 px on a 1080-wide screen.
        get { return Screen.width * 0.2f; }
    }

    public static void UpdateLevelState(int level, string state)
    {
        // A level is counted only the first time it is completed, so replays raise neither
        // completeLevelNumber nor the reported score.
        if (PlayerPrefs.GetString(Hw_LvState + level) != lvState_completePlay)
        {
            completeLevelNumber += 1;
            PlayerPrefs.SetInt(Hw_completeLevelNumber, completeLevelNumber);

            GoogleRank.ReportScore2Rank(completeLevelNumber);
        }


        PlayerPrefs.SetString(Hw_LvState + level, lvState_completePlay);

        // The next level unlocks only when it is exactly the expected one. Finishing level 1 with
        // unLockLevel 2 marks level 2 as current and raises unLockLevel to 3; replaying level 1
        // later changes nothing.
        if (unLockLevel == (level + 1))
        {
            unLockLevel += 1;
            PlayerPrefs.SetString(Hw_LvState + (level + 1), lvStat_nowPlay);
            PlayerPrefs.SetInt(Hw_UnLockLevel, unLockLevel);
        }

    }

    /// <summary>
    /// 视频之后 解锁所有关卡
    /// </summary>
    public static void UnLockAllLevel()
    {
        for (int i = 1; i <= 32; i++)
        {
            string levelStat = PlayerPrefs.GetString(Hw_LvState + i);

            // Only locked levels change, and completed ones keep their state; unLockLevel and its
            // saved key are not updated here.
            if (levelStat == lvState_Lock)
            {
                PlayerPrefs.SetString(Hw_LvState + i, lvStat_nowPlay);
            }
        }
    }


    public static void NowLevelPlayedNumber(int _nowlevel, PlayedNumberState _playedNumberState)
    {
        if (_playedNumberState == PlayedNumberState.getNumber)
        {
            lvPlayedNumber = PlayerPrefs.GetInt(Hw_LvPlayedNumber + _nowlevel);
        }
        else if (_playedNumberState == PlayedNumberState.addOne)
        {
            // Writes the cached count plus one, so it depends on an earlier getNumber call for the
            // same level having loaded lvPlayedNumber.
            PlayerPrefs.SetInt(Hw_LvPlayedNumber + _nowlevel, (lvPlayedNumber + 1));
        }
    }

    public static void ShowInterADsCount()
    {

        if (isRemoveAds)
        {
            return;
        }

        interstitialAdTemp++;

        // With interstitialAdCount at 2, every second call shows an ad and resets the counter. The
        // counter is not saved, so it starts again at 0 on each launch.
        if (interstitialAdTemp >= interstitialAdCount)
        {
            AdmobController.instance.ShowInterstitial();
            interstitialAdTemp = 0;
        }
    }

    /// <summary>
    /// 广告视频播放完成之后，调用的函数
    /// </summary>
    public static void VideoRewarded()
    {
        unLockLevel = PlayerPrefs.GetInt(Hw_UnLockLevel);
        // Marks the level numbered by unLockLevel as current, then advances unLockLevel while it
        // is at most 32. For example, a stored 5 unlocks level 5 and saves 6.
        PlayerPrefs.SetString(Hw_LvState + unLockLevel, lvStat_nowPlay);

        if (unLockLevel <= 32)
        {
            unLockLevel += 1;
            PlayerPrefs.SetInt(Hw_UnLockLevel, unLockLevel);
        }
    }


    public static void RemoveAds()
    {
        isRemoveAds = true;
        CPlayerPrefs.SetBool(StaticPlayerPrefs.Hw_isRemoveAds, isRemoveAds);
    }
}
