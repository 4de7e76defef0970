/*
 * Plays the level game end to end through its scenes: loading, home, level select, a level, and
 * the pause, defeat, victory, shop and exit dialogs. It uses the same clicks, drags and keys a
 * player would. The helpers at the top build the common routes: start at Home, open the select
 * page, open level n, and force a crash or a finish by moving objects onto each other. The
 * assertions read PlayerPrefs, the static StaticPlayerPrefs fields, logged lines and object
 * states. A second class checks the saved-progress rules directly, and a third pins the swipe
 * threshold of the level pages.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The level game's jobs, played through the scenes as the player builds them.</summary>
    public class GameTests : TestBase
    {
        /// <summary>
        /// Path prefixes into the built scenes. Object lookups and Run commands join them with
        /// child names, so renaming a node in a scene breaks these strings.
        /// </summary>
        const string Home = "/Canvas/HomePager/HomePage/";
        const string Shop = Home + "ShopPanel/Image_ShopBg/";
        const string Select = "/Canvas/SelectLevelPager/SelectLevelPage/";
        const string Content = Select + "Cell5/ScrollView_Level/Viewport/Content";
        const string Lv = "/Canvas/LvPager/LvPage/";
        const string Panels = "/ShowTip/Canvas/Root/Panels/";

        /// <summary>
        /// Loading fills its bar over about two seconds and then opens Home, so 2.5 s is enough to
        /// land on Home.
        /// </summary>
        static void StartAtHome()
        {
            Load("Loading");
            Seconds(2.5f);
        }

        static void OpenSelect()
        {
            // The select page fades in over about a second after Play is clicked.
            Run("click " + Home + "Cell5/Btn_Play");
            Seconds(1);
        }

        /// <summary>Opens level n the way a player does, from Home.</summary>
        static void OpenLevel(int n)
        {
            StartAtHome();
            OpenSelect();
            // Each select page holds 16 levels, and levels above 16 sit on Image_2. For example, n
            // = 17 gives Image_2/#0, and n = 1 gives Image_1/#0.
            Run("click " + Content + "/Image_" + (n > 16 ? 2 : 1) + "/#" + (n - 1) % 16);
            Frames(2);
        }

        static void HitObstacle()
        {
            Run("click " + Lv + "BeginGameBtn");
            // Moving the player onto the first top bar forces a collision on the next frame
            // without waiting for the level to scroll.
            Obj("/Canvas/Player").transform.position = Obj(Lv + "Cell5/Mask_Bg/MovePanel/Bar_0_Top").transform.position;
            Frames(1);
        }

        static void ReachFinish()
        {
            Run("click " + Lv + "BeginGameBtn");
            // Here the finish is moved to the player instead, so the win triggers on the next
            // frame wherever the player is.
            Obj(Lv + "Cell5/Mask_Bg/MovePanel/Finish").transform.position = Obj("/Canvas/Player").transform.position;
            Frames(1);
        }

        [Fact]
        public void StartFillsTheBarOpensHomeAndSeedsTheFirstRun()
        {
            Load("Loading");
            Seconds(1);
            // After one second the bar is half full, checked to one decimal digit.
            Assert.Equal(0.5f, Get<Image>("/Canvas/LoadingPager/LoaingPage/Loading_filled").fillAmount, 1);
            Seconds(1.5f);
            Assert.Equal("Home", Engine.sceneName);
            // A first run seeds level 1 as the level to play, levels 2 through 32 as locked
            // (Range(2, 31) covers 2 to 32), and sound as on.
            Assert.Equal("_nowPlayLevel", PlayerPrefs.GetString("_lvState_1"));
            Assert.True(Enumerable.Range(2, 31).All(i => PlayerPrefs.GetString("_lvState_" + i) == "_lockLevel"));
            Assert.Equal("true", PlayerPrefs.GetString("_audioControl"));

            // Saving "false" and reloading Home proves the sound setting is read back from storage
            // at start-up, not only kept in memory.
            PlayerPrefs.SetString("_audioControl", "false");
            Engine.Reset();
            Load("Home");
            Assert.False(StaticPlayerPrefs.isVoiceOn);
            Assert.True(Active(Home + "Cell8/BtnGroup/Btn_VoiceGroup/Off"));
        }

        [Fact]
        public void SoundButtonsFlipStoreAndSilence()
        {
            StartAtHome();
            Run("click " + Home + "Cell8/BtnGroup/Btn_VoiceGroup");
            Assert.Equal("false", PlayerPrefs.GetString("_audioControl"));
            Assert.False(Active(Home + "Cell8/BtnGroup/Btn_VoiceGroup/On"));
            Assert.True(Active(Home + "Cell8/BtnGroup/Btn_VoiceGroup/Off"));
            // The click sound is stopped first, so isPlaying afterwards shows that a button click
            // with sound off plays nothing.
            Get<AudioSource>("/AudioControl/Click").Stop();
            Run("click " + Home + "Cell8/BtnGroup/Btn_Rank");
            Assert.False(Get<AudioSource>("/AudioControl/Click").isPlaying);

            OpenSelect();
            Run("click " + Content + "/Image_1/#0");
            Frames(2);
            // The pause panel's voice button flips the same stored setting back to "true".
            Run("click " + Lv + "Cell2/Btn_Pause", "click " + Lv + "PausePanel/Image_Bg/Btn_Voice");
            Assert.Equal("true", PlayerPrefs.GetString("_audioControl"));
            Assert.True(Active(Lv + "PausePanel/Image_Bg/Btn_Voice/On"));
        }

        [Fact]
        public void LevelSelectShowsThePagesSwipesAndGoesBack()
        {
            StartAtHome();
            // Clicking No Ads in the same step as Play leaves the shop closed.
            Run("click " + Home + "Cell5/Btn_Play", "click " + Home + "Cell8/BtnGroup/Btn_NoAds");
            Assert.False(Active(Home + "ShopPanel"));
            Seconds(1);
            Assert.False(Active(Home));
            Assert.Equal(1, Get<CanvasGroup>(Select).alpha);
            // The select page builds 16 level items per page when it opens. Level 1 shows its
            // now-play face with its number, and the last level (page 2, #15) shows its lock.
            Assert.Equal(16, Obj(Content + "/Image_1").transform.childCount);
            Assert.True(Active(Content + "/Image_1/#0/NowPlay"));
            Assert.Equal("1", Get<Text>(Content + "/Image_1/#0/NowPlay/Text").text);
            Assert.True(Active(Content + "/Image_2/#15/Lock"));

            // A 300-pixel drag to the left turns to page 2, and the page toggles follow the turn.
            Run("drag " + Content + " 800 900 500 900");
            Seconds(1);
            Assert.True(Get<Toggle>(Select + "Cell8/SelectTips/Toggle_2").isOn);
            Assert.False(Get<Toggle>(Select + "Cell8/SelectTips/Toggle_1").isOn);

            Run("click " + Select + "Cell1/Btn_Back2Home");
            Seconds(1);
            Assert.True(Active(Home));
            Assert.False(Obj(Select).activeSelf);
            // Going back to Home destroys the built level items, so the page holds no children
            // until it is opened again.
            Assert.Equal(0, Obj(Content + "/Image_1").transform.childCount);
        }

        [Fact]
        public void LevelButtonOpensPlayableLevelsOnly()
        {
            StartAtHome();
            OpenSelect();
            // #1 is level 2, still locked on a fresh save, so the game stays on Home and shows the
            // locked tip.
            Run("click " + Content + "/Image_1/#1");
            Frames(2);
            Assert.Equal("Home", Engine.sceneName);
            Assert.Equal("The Level is locked", Get<Text>("/ShowTip/Canvas/Root/DelayTip/Text").text);
            Run("click " + Content + "/Image_1/#0");
            Frames(2);
            Assert.Equal("LV_1", Engine.sceneName);
        }

        [Fact]
        public void LevelStartsJumpsPausesAndGoesHome()
        {
            OpenLevel(1);
            Assert.Equal("Lv 1", Get<Text>(Lv + "Cell2/Text_NowLevel").text);
            Assert.Equal("0", Get<Text>(Lv + "Cell2/Text_PlayedNumber").text);
            Transform panel = Obj(Lv + "Cell5/Mask_Bg/MovePanel").transform;
            // The two bars of a pair share one colour.
            Assert.Equal(Get<Image>(Lv + "Cell5/Mask_Bg/MovePanel/Bar_0_Top").color, Get<Image>(Lv + "Cell5/Mask_Bg/MovePanel/Bar_0_Bottom").color);
            Frames(10);
            // Before BeginGameBtn is clicked the move panel stays at x = 0.
            Assert.Equal(0, panel.localPosition.x);

            Run("click " + Lv + "BeginGameBtn");
            Assert.True(Get<AudioSource>("/AudioControl/Bg").isPlaying);
            Assert.False(Active(Lv + "BeginGameBtn"));
            Assert.True(panel.localPosition.x < 0);
            // A tap on the click panel gives the player an upward velocity.
            Run("click /Canvas/PlayerClickPanel");
            Rigidbody2D body = Get<Rigidbody2D>("/Canvas/Player");
            Assert.True(body.velocity.y > 0);

            Run("click " + Lv + "Cell2/Btn_Pause");
            float x = panel.localPosition.x, y = body.transform.position.y;
            // While paused, neither the move panel nor the player moves over 30 frames, and a tap
            // leaves the velocity at zero.
            Frames(30);
            Assert.Equal(x, panel.localPosition.x);
            Assert.Equal(y, body.transform.position.y);
            Run("click /Canvas/PlayerClickPanel");
            Assert.Equal(0, body.velocity.y);
            Run("click " + Lv + "PausePanel/Image_Bg/Btn_Continue");
            Assert.False(Active(Lv + "PausePanel"));
            // Continuing resumes scrolling, so the panel moves further left than where it was
            // frozen.
            Assert.True(panel.localPosition.x < x);

            Run("click " + Lv + "Cell2/Btn_Pause", "click " + Lv + "PausePanel/Image_Bg/Btn_Home");
            Assert.Equal("Home", Engine.sceneName);
        }

        [Fact]
        public void LosingBreaksThePlayerCountsThePlayAndRetries()
        {
            OpenLevel(1);
            HitObstacle();
            Assert.True(Active("/Canvas/Player/DeathPieces"));
            Assert.False(Get<Image>("/Canvas/Player").enabled);
            // The defeat panel appears between 1.0 s and 1.3 s after the crash, and by then the
            // level's play count has been stored as 1.
            Seconds(1);
            Assert.False(Active(Lv + "DefeatedPanel"));
            Seconds(0.3f);
            Assert.True(Active(Lv + "DefeatedPanel"));
            Assert.Equal(1, PlayerPrefs.GetInt("_lvPlayedNumber_1"));
            int ads = AdmobController.instance.shown;

            // The retry button reloads the level with the stored count. The second defeat shows
            // exactly one interstitial, because one is shown on every second result.
            Run("click " + Lv + "DefeatedPanel/Image_Bg/Btn_D_NextLevel");
            Assert.Equal("1", Get<Text>(Lv + "Cell2/Text_PlayedNumber").text);
            HitObstacle();
            Seconds(1.3f);
            Assert.Equal(ads + 1, AdmobController.instance.shown);
            Run("click " + Lv + "DefeatedPanel/Image_Bg/Btn_D_Rank");
            Assert.True(Logged("[leaderboard] score"));
            Run("click " + Lv + "DefeatedPanel/Image_Bg/Btn_D_Home");
            Assert.Equal("Home", Engine.sceneName);
        }

        [Fact]
        public void InvincibleFlagRemovesTheObstacleInstead()
        {
            OpenLevel(1);
            // With the invincible flag set, the hit destroys the obstacle instead of breaking the
            // player, and the player is placed at local x = -100.
            Z_WuDiTest.isWuDi = true;
            HitObstacle();
            Frames(1);
            Assert.Null(Obj(Lv + "Cell5/Mask_Bg/MovePanel").transform.Find("Bar_0_Top"));
            Assert.False(Active("/Canvas/Player/DeathPieces"));
            Assert.Equal(-100, Obj("/Canvas/Player").transform.localPosition.x);
        }

        [Fact]
        public void WinningCompletesUnlocksReportsAndGoesOn()
        {
            OpenLevel(1);
            ReachFinish();
            // Finishing level 1 completes it, makes level 2 playable, and reports a score of 1.
            Assert.Equal("_completePlayLevel", PlayerPrefs.GetString("_lvState_1"));
            Assert.Equal("_nowPlayLevel", PlayerPrefs.GetString("_lvState_2"));
            Assert.Equal(1, GoogleRank.reportedScore);
            Frames(10);
            Assert.True(Active(Lv + "VictoryPanel"));
            // The victory panel shows a mask that blocks input and is gone 1.5 s later.
            Assert.True(Active(Lv + "VictoryPanel/Mask"));
            Seconds(1.5f);
            Assert.False(Active(Lv + "VictoryPanel/Mask"));
            Run("click " + Lv + "VictoryPanel/Image_Bg/Btn_V_NextLevel");
            Assert.Equal("LV_2", Engine.sceneName);

            // Level 32 is the last. Its next button stays in LV_32 and shows the all-unlocked tip.
            Engine.LoadScene("LV_32");
            ReachFinish();
            Frames(10);
            Run("click " + Lv + "VictoryPanel/Image_Bg/Btn_V_NextLevel");
            Assert.Equal("LV_32", Engine.sceneName);
            Assert.Equal("All levels have been unlocked", Get<Text>("/ShowTip/Canvas/Root/DelayTip/Text").text);
        }

        [Fact]
        public void ShopAndServicesAnswerAsTheStandInsDo()
        {
            StartAtHome();
            Run("click " + Home + "Cell8/BtnGroup/Btn_NoAds");
            Assert.True(Active(Home + "ShopPanel"));
            // The tap-to-unlock shop button opens level 2 at once.
            Run("click " + Shop + "Btn_UnLockNextLevel_Tap");
            Assert.Equal("_nowPlayLevel", PlayerPrefs.GetString("_lvState_2"));
            // Unless the store is told to answer with a payment, the paid unlock-all and
            // remove-ads buttons change nothing: level 3 stays locked and ads stay on.
            Run("click " + Shop + "Btn_UnLockAllLevel", "click " + Shop + "Btn_RemoveAds");
            Assert.Equal("_lockLevel", PlayerPrefs.GetString("_lvState_3"));
            Assert.False(StaticPlayerPrefs.isRemoveAds);
            Run("click " + Shop + "Btn_ExitShop");
            Assert.False(Active(Home + "ShopPanel"));

            // The rank and share buttons only log what they would send, and clicking Play logs a
            // rating prompt.
            Run("click " + Home + "Cell8/BtnGroup/Btn_Rank", "click " + Home + "Cell8/BtnGroup/Btn_Share");
            Assert.True(Logged("[leaderboard] score 0"));
            Assert.True(Logged("startActivity: action=android.content.Intent.ACTION_SEND text=https://play.google.com/store/apps/details?id=com.draralor.pixeltap type=text/plain"));
            Run("click " + Home + "Cell5/Btn_Play");
            Assert.True(Logged("[rating] prompt"));
        }

        [Fact]
        public void PaidPurchasesUnlockAllAndRemoveAds()
        {
            StartAtHome();
            // With answerPaid set, purchases complete at once. The two purchases unlock up to
            // level 32 and store the ads-removed flag in the encrypted prefs as well as the static
            // field.
            UnityEngine.Purchasing.Store.answerPaid = true;
            new Purchaser().BuyProduct_UnLockAllLevel();
            new Purchaser().BuyProduct_RemoveAD();
            Assert.Equal("_nowPlayLevel", PlayerPrefs.GetString("_lvState_32"));
            Assert.True(StaticPlayerPrefs.isRemoveAds);
            Assert.True(CPlayerPrefs.GetBool("_isRemoveAds", false));
        }

        [Fact]
        public void BackKeyAsksBeforeQuitting()
        {
            StartAtHome();
            // Escape opens the exit dialog on Home. Cancel closes it without quitting, and Yes
            // asks the engine to quit.
            Run("key Escape");
            Assert.True(Active(Panels + "MaskBlock_Result"));
            Assert.Equal("Exit Game", Get<Text>(Panels + "MaskBlock_Result/Panel/Title").text);
            Assert.Equal("Yes", Get<Text>(Panels + "MaskBlock_Result/Panel/BtnApply/Text").text);
            Run("click " + Panels + "MaskBlock_Result/Panel/BtnCancel");
            Assert.False(Active(Panels + "MaskBlock_Result"));
            Assert.False(Engine.quitRequested);
            Run("key Escape", "click " + Panels + "MaskBlock_Result/Panel/BtnApply");
            Assert.True(Engine.quitRequested);
        }
    }

    /// <summary>The saved-progress rules that the level game rests on.</summary>
    public class ProgressRuleTests : TestBase
    {
        /// <summary>
        /// The static StaticPlayerPrefs fields are loaded from storage before each test, so every
        /// rule below starts from the seeded first-run state.
        /// </summary>
        public ProgressRuleTests() { StaticPlayerPrefs.GetPlayerPrefs(); }

        [Fact]
        public void UpdateLevelStateCountsOnceAndUnlocksOnlyAfterTheNewest()
        {
            // Completing level 1 twice counts it only once. The unlock counter then reads 3.
            StaticPlayerPrefs.UpdateLevelState(1, StaticPlayerPrefs.lvState_completePlay);
            StaticPlayerPrefs.UpdateLevelState(1, StaticPlayerPrefs.lvState_completePlay);
            Assert.Equal(1, PlayerPrefs.GetInt("_completeLevelNumber"));
            Assert.Equal(3, StaticPlayerPrefs.unLockLevel);
            // Completing level 5 out of order still reports a score of 2. It leaves level 6 locked
            // and the stored unlock counter at 3, because only completing the newest level unlocks
            // the next one.
            StaticPlayerPrefs.UpdateLevelState(5, StaticPlayerPrefs.lvState_completePlay);
            Assert.Equal(2, GoogleRank.reportedScore);
            Assert.Equal("_lockLevel", PlayerPrefs.GetString("_lvState_6"));
            Assert.Equal(3, PlayerPrefs.GetInt("_unLockLevel"));
        }

        [Fact]
        public void VideoRewardOpensTheNextLockedLevel()
        {
            // Starting with level 1 playable, the first reward opens level 2 and the second opens
            // level 3. Level 4 stays locked, and the unlock counter reaches 4.
            StaticPlayerPrefs.VideoRewarded();
            StaticPlayerPrefs.VideoRewarded();
            Assert.Equal("_nowPlayLevel", PlayerPrefs.GetString("_lvState_3"));
            Assert.Equal("_lockLevel", PlayerPrefs.GetString("_lvState_4"));
            Assert.Equal(4, PlayerPrefs.GetInt("_unLockLevel"));
        }

        [Fact]
        public void UnLockAllLevelKeepsCompletedLevels()
        {
            StaticPlayerPrefs.UpdateLevelState(1, StaticPlayerPrefs.lvState_completePlay);
            // Unlocking all levels sets every level to playable but leaves level 1 marked as
            // completed.
            StaticPlayerPrefs.UnLockAllLevel();
            Assert.Equal("_completePlayLevel", PlayerPrefs.GetString("_lvState_1"));
            Assert.True(Enumerable.Range(2, 31).All(i => PlayerPrefs.GetString("_lvState_" + i) == "_nowPlayLevel"));
        }

        [Fact]
        public void PlayedNumberAddsOneToTheLevelRead()
        {
            PlayerPrefs.SetInt("_lvPlayedNumber_4", 6);
            // getNumber only reads the stored count, 6, into lvPlayedNumber. addOne stores 6 + 1 =
            // 7.
            StaticPlayerPrefs.NowLevelPlayedNumber(4, PlayedNumberState.getNumber);
            Assert.Equal(6, StaticPlayerPrefs.lvPlayedNumber);
            StaticPlayerPrefs.NowLevelPlayedNumber(4, PlayedNumberState.addOne);
            Assert.Equal(7, PlayerPrefs.GetInt("_lvPlayedNumber_4"));
        }

        [Fact]
        public void InterstitialEverySecondResultUnlessAdsRemoved()
        {
            int shown = AdmobController.instance.shown;
            // The first call shows no ad and the second shows one. After RemoveAds, two more calls
            // show none.
            StaticPlayerPrefs.ShowInterADsCount();
            Assert.Equal(shown, AdmobController.instance.shown);
            StaticPlayerPrefs.ShowInterADsCount();
            Assert.Equal(shown + 1, AdmobController.instance.shown);
            StaticPlayerPrefs.RemoveAds();
            StaticPlayerPrefs.ShowInterADsCount();
            StaticPlayerPrefs.ShowInterADsCount();
            Assert.Equal(shown + 1, AdmobController.instance.shown);
        }

        [Fact]
        public void LevelItemShowsEachState()
        {
            GameObject item = Object.Instantiate(Resources.Load<GameObject>("Prefabs/BtnGroup"));
            LevelItem level = item.GetComponent<LevelItem>();
            // The prefab's first three children are the now-play, completed and locked faces.
            // Exactly one is active per state, and the completed face shows the level number.
            level.InitInfo("_completePlayLevel", 9);
            Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => item.transform.GetChild(i).gameObject.activeSelf));
            Assert.Equal("9", item.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
            level.InitInfo("_lockLevel", 9);
            Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => item.transform.GetChild(i).gameObject.activeSelf));
            level.InitInfo("_nowPlayLevel", 9);
            Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => item.transform.GetChild(i).gameObject.activeSelf));
        }
    }

    public class SwipeRuleTests : TestBase
    {
        const string Content = "/Canvas/SelectLevelPager/SelectLevelPage/Cell5/ScrollView_Level/Viewport/Content";

        [Fact]
        public void SwipeTurnsThePageOnlyPastTheThresholdBothWays()
        {
            // The select page opens on page 1 with the content at x = 540, and page 2 is at -540.
            Load("Home");
            Run("click /Canvas/HomePager/HomePage/Cell5/Btn_Play");
            Seconds(1);
            Transform content = Obj(Content).transform;
            // A 210-pixel drag to the left does not turn the page, but a 216-pixel one does, so
            // the threshold lies between those two distances.
            Run("drag " + Content + " 800 900 590 900");
            Seconds(1);
            Assert.Equal(540, content.localPosition.x);
            Run("drag " + Content + " 800 900 584 900");
            Seconds(1);
            Assert.Equal(-540, content.localPosition.x);
            // A 200-pixel drag to the left on the last page stays put. A 220-pixel drag to the
            // right returns to page 1, so the same threshold applies in both directions.
            Run("drag " + Content + " 300 900 100 900");
            Seconds(1);
            Assert.Equal(-540, content.localPosition.x);
            Run("drag " + Content + " 300 900 520 900");
            Seconds(1);
            Assert.Equal(540, content.localPosition.x);
        }
    }
}
