/*
 * Drives the Example scene through the test engine to check the tip overlay, the dialog frame
 * paced by sentence or by letter, and stroke recognition, including collecting a new stroke and
 * persisting it. Each test calls ShowTip through the Tip singleton or sends text commands to Run,
 * advances time with Frames or Seconds, and reads UI state back by scene path.
 * DialogGestureRuleTests works one level lower: it builds dialog items directly and calls private
 * DrawGesture methods by reflection. Every path is built from the Root, Frame and Collect
 * prefixes, so a change to the scene hierarchy breaks them together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The example scene, part 1: tips, dialogs and gestures.</summary>
    public class DialogTipGestureTests : TestBase
    {
        /// <summary>
        /// Prefix of the ShowTip overlay's children: toast, delayed tip, waiting wheel, loading
        /// bar, debug list and panels.
        /// </summary>
        const string Root = "/ShowTip/Canvas/Root/";
        /// <summary>
        /// Prefix of the dialog frame's main panel, which holds the text, speaker photos, skip,
        /// yes/no and continue controls.
        /// </summary>
        const string Frame = "/MainUI/DialogControl/DialogFrame/Container/panelMain/";
        const string Collect = "/MainUI/Cell5_CollectPanel/";

        /// <summary>
        /// Looked up on every access, so after a scene reload it returns whatever instance is
        /// current.
        /// </summary>
        static ShowTip Tip { get { return SingleFrameworkWithPrefab<ShowTip>.Instance; } }
        /// <summary>
        /// Current sentence shown in the dialog text box; the dialog tests compare it after each
        /// click or time step.
        /// </summary>
        static string Content { get { return Get<Text>(Frame + "panelTxt/Content").text; } }

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from a fresh Example
        /// scene after three settling frames.
        /// </summary>
        public DialogTipGestureTests()
        {
            Load("Example");
            Frames(3);
        }

        [Fact]
        public void ToastFadesStacksUpToFiveThenReplaces()
        {
            // The toast keeps one Text and appends lines to it, so its text and alpha reflect the
            // whole stack.
            Text toast = Get<Text>(Root + "TipBox/Tip");
            Tip.ShowMessage("m1");
            Frames(10);
            // After ten frames of fade-in the toast has the asserted alpha.
            Assert.Equal(235f / 255, toast.color.a, 2);
            // m1 to m5 fill the stack to five lines; m6 does not fit, so the text restarts with m6
            // alone.
            for (int i = 2; i <= 6; i++) Tip.ShowMessage("m" + i);
            Assert.Equal("m6", toast.text);
            Tip.ShowMessage("m7");
            // A message that fits is appended on a new line below the current stack.
            Assert.Equal("m6\nm7", toast.text);
            Seconds(2.2f);
            Assert.Equal(0, toast.color.a);
            // Once the stack has faded to zero alpha, the next message starts a new stack instead
            // of appending.
            Tip.ShowMessage("m8");
            Assert.Equal("m8", toast.text);
        }

        [Fact]
        public void DelayedTipAndWaitingCloseOnTime()
        {
            // The delayed tip is still up at 0.9 s and gone by 1.1 s, bracketing its one-second
            // lifetime.
            Tip.ShowMessageDelayHide("later", 1);
            Seconds(0.9f);
            Assert.True(Active(Root + "DelayTip"));
            Seconds(0.2f);
            Assert.False(Active(Root + "DelayTip"));

            List<string> calls = new List<string>();
            Tip.StartWaiting("wait", () => calls.Add("end"));
            Frames(10);
            // Ten frames after the wait starts, the wheel has turned to -30 degrees.
            Assert.Equal(-30, Obj(Root + "Waiting/Box/Wheel").transform.localRotation.zAngle, 1);
            // Ending the wait by hand runs its end callback, which accounts for the first "end" in
            // calls.
            Tip.EndWaiting();
            Assert.False(Active(Root + "Waiting"));
            Tip.StartWaitingDealTimeOut("wait", 1, () => calls.Add("end"), () => calls.Add("timeout"));
            // When the one-second timeout expires, only the timeout callback runs, so calls gains
            // "timeout" and no second "end".
            Seconds(1.1f);
            Assert.False(Active(Root + "Waiting"));
            Assert.Equal(new[] { "end", "timeout" }, calls);
        }

        [Fact]
        public void LoadingBarTweensEndsAndIgnoresASecondStart()
        {
            Image bar = Get<Image>(Root + "LoadingBG/BarBG/Bar");
            int ended = 0;
            Tip.StartLoading("first", () => ended++);
            // A start while loading is already running is ignored: the tip text stays "first", and
            // ended finally reads 1, not 11.
            Tip.StartLoading("second", () => ended += 10);
            Assert.Equal("first", Get<Text>(Root + "LoadingBG/TipBG/Tip").text);
            Tip.UpdateLoadingProcess(0.6f);
            // The bar tweens toward the 0.6 target: about halfway (0.3) after 0.5 s and exactly
            // 0.6 after 1.1 s.
            Seconds(0.5f);
            Assert.Equal(0.3f, bar.fillAmount, 1);
            Seconds(0.6f);
            Assert.Equal(0.6f, bar.fillAmount, 3);
            // Ending the load resets the fill, hides the background and runs the first start's
            // callback once.
            Tip.EndLoading();
            Assert.Equal(0, bar.fillAmount);
            Assert.False(Active(Root + "LoadingBG"));
            Assert.Equal(1, ended);

            Tip.StartLoading("again");
            Tip.UpdateLoadingProcess(0.8f);
            Seconds(0.3f);
            // Ends the load while the tween toward 0.8 is still running; one second later the fill
            // is still 0, so the tween does not resume after the end.
            Tip.EndLoading();
            Seconds(1);
            Assert.Equal(0, bar.fillAmount);
        }

        [Fact]
        public void DebugLogAddsEntriesWhileOnAndDropsTheOldestHalf()
        {
            Transform content = Obj(Root + "Debug/Scroll/Viewport/Content").transform;
            // Sent before debug mode starts, so it must not show up among the entries.
            Tip.Add2Debug("off");
            Tip.StartDebugModular();
            Tip.DebugInfo_MaxCount = 4;
            for (int i = 1; i <= 5; i++) Tip.Add2Debug("line" + i);
            // Unity destroys objects at the end of the frame, so the dropped entries are still
            // children until a frame has passed.
            Frames(1);
            Assert.Equal(new[] { "*line3", "*line4", "*line5" }, content.Cast<Transform>().Select(t => t.GetChild(0).GetComponent<Text>().text));
            Tip.EndDebugModular();
            Assert.False(Active(Root + "Debug"));
        }

        [Fact]
        public void PanelsCloseOnTheirButtonsAndCallBack()
        {
            List<string> calls = new List<string>();
            Tip.ShowPanelMessage("note", () => calls.Add("know"));
            Run("click " + Root + "Panels/MaskBlock_Text/Panel/BtnKnow");
            Assert.False(Active(Root + "Panels/MaskBlock_Text"));
            // Cancel closes the result panel, sets LastClickResult to false and runs the second
            // callback; Apply sets true and runs the first.
            Tip.ShowPanelGetResult("sure?", () => calls.Add("yes"), () => calls.Add("no"));
            Run("click " + Root + "Panels/MaskBlock_Result/Panel/BtnCancel");
            Assert.False(Tip.LastClickResult);
            Tip.ShowPanelGetResult("sure?", () => calls.Add("yes"), () => calls.Add("no"));
            Run("click " + Root + "Panels/MaskBlock_Result/Panel/BtnApply");
            Assert.True(Tip.LastClickResult);
            Assert.False(Active(Root + "Panels/MaskBlock_Result"));
            Assert.Equal(new[] { "know", "no", "yes" }, calls);
        }

        [Fact]
        public void DialogBySentenceShowsEachLineOnItsSpeakersSide()
        {
            // The NPC_Sentence sample shows whole sentences per click, and the speaker's photo
            // moves to the side of the role now talking.
            Run("call /NPC_Sentence DialogAttach_Sample SelectRandomSentense");
            Assert.Equal("你好~", Content);
            Assert.True(Active(Frame + "panelPhoto/panelLeft"));
            Assert.Equal("老王", Get<Text>(Frame + "panelPhoto/panelLeft/Img/NameBg/name").text);
            Assert.True(Active(Frame + "panelTxt/TeachHand"));
            Run("click " + Frame + "PanelButtonGoOn");
            Assert.Equal("你好！", Content);
            Assert.True(Active(Frame + "panelPhoto/panelRight"));
            Assert.False(Active(Frame + "panelPhoto/panelLeft"));
            // Two more clicks pass the middle sentences; the end message must not be logged until
            // the click after the last sentence.
            Run("click " + Frame + "PanelButtonGoOn", "click " + Frame + "PanelButtonGoOn");
            Assert.False(Logged("对话结束~~~"));
            Run("click " + Frame + "PanelButtonGoOn");
            Assert.Equal("那就出发吧", Content);
            Assert.False(Logged("对话结束~~~"));
            Run("click " + Frame + "PanelButtonGoOn");
            Assert.True(Logged("对话结束~~~"));
            // On the final sentence the skip button is hidden and the yes/no choice is shown.
            Assert.False(Active(Frame + "panelTxt/Skip"));
            Assert.True(Active(Frame + "panelTxt/YesNo"));

            // Calls a new one-sentence dialog directly; after two frames its only sentence is
            // shown with the continue hand.
            SingleFrameworkWithPrefab<DialogControl>.Instance.CallDialog(true, false, null, new DialogRoleInfo(0, "老王", null, "再见"));
            Frames(2);
            Assert.Equal("再见", Content);
            Assert.True(Active(Frame + "panelTxt/TeachHand"));
            Run("click " + Frame + "PanelButtonGoOn");
            Assert.False(Active(Frame + "panelTxt/YesNo"));
        }

        [Fact]
        public void DialogByWordTypesALetterEachTenthOfASecond()
        {
            // The NPC_Word sample types the sentence out: each seven-frame step adds one
            // character, and the continue hand appears only after the last one.
            Run("call /NPC_Word DialogAttach_Sample SelectRandomSentense");
            Frames(7);
            Assert.Equal("你", Content);
            Frames(7);
            Assert.Equal("你好", Content);
            Assert.False(Active(Frame + "panelTxt/TeachHand"));
            Frames(7);
            Assert.Equal("你好~", Content);
            Assert.True(Active(Frame + "panelTxt/TeachHand"));
            // A typed-out sentence waits for a click; a further second of time does not advance
            // it.
            Seconds(1);
            Assert.Equal("你好~", Content);
            Run("click " + Frame + "PanelButtonGoOn");
            Seconds(0.5f);
            Assert.Equal("你好！", Content);
        }

        [Fact]
        public void DialogByWordSkipStopsTypingAtTheLastSentence()
        {
            Run("call /NPC_Word DialogAttach_Sample SelectRandomSentense");
            Seconds(0.15f);
            // Skipping 0.15 s into typing jumps straight to the last sentence, which is fully
            // shown by 1.5 s.
            Run("click " + Frame + "panelTxt/Skip");
            Seconds(1.5f);
            Assert.Equal("那就出发吧", Content);
        }

        [Fact]
        public void DialogSkipsAnswersClosesAndRestoresThePanel()
        {
            Run("call /NPC_Sentence DialogAttach_Sample SelectRandomSentense");
            // Opening a dialog hides the main page row; leaving it, either through the exit button
            // or by walking away, shows the row again.
            Assert.False(Active("/MainUI/NineCellAdaptCanvas/MainPager/MainPage/Row3"));
            Run("click " + Frame + "panelTxt/Skip");
            Assert.Equal("那就出发吧", Content);
            Assert.True(Active(Frame + "panelTxt/YesNo"));
            Run("click " + Frame + "panelTxt/YesNo/No");
            Assert.True(Logged("对话结果: False"));
            // The frame keeps the choice on its conversation item, so the No click leaves result
            // set to false.
            Assert.False(Get<DialogFrame>("/MainUI/DialogControl/DialogFrame").conversitionItem.result.Value);
            Run("click " + Frame + "panelTxt/YesNo/Yes");
            Assert.True(Logged("对话结果: True"));

            Run("click " + Frame + "panelMenu/BtnExit");
            Assert.True(Active("/MainUI/NineCellAdaptCanvas/MainPager/MainPage/Row3"));
            Assert.False(Active("/MainUI/DialogControl/DialogFrame"));
            Run("call /NPC_Sentence DialogAttach_Sample SelectRandomSentense");
            Assert.True(Active("/MainUI/DialogControl/DialogFrame"));
            // Moves the visitor 5 units away from the NPC; one frame later the dialog has closed
            // by itself.
            Run("move /Visitor 5 0");
            Frames(1);
            Assert.False(Active("/MainUI/DialogControl/DialogFrame"));
            Assert.True(Active("/MainUI/NineCellAdaptCanvas/MainPager/MainPage/Row3"));
        }

        [Fact]
        public void DrawnStrokesAreRecognised()
        {
            // The stroke runs down from (400,1200) to (400,800), then right to (800,800); the
            // expected "6_0" matches sectors 6 (270°) and 0 (0°) of the eight-sector split checked
            // in GestureSectorsRecognitionAndNoise.
            Run("drag /MainUI/DrawGesture 400 1200 400 800 800 800");
            Assert.Equal("6_0", DrawGesture.Instance.LatelyRecognitionString);
            Assert.Equal("L", DrawGesture.Instance.LatelyResult);
            // A down-right then up stroke has no stored match; once the stroke is finished, the
            // drawn line is cleared to zero points.
            Run("drag /MainUI/DrawGesture 300 900 500 700 500 1100");
            Assert.Equal("未知手势~", DrawGesture.Instance.LatelyResult);
            Assert.Equal(0, Get<LineRenderer>("/MainUI/DrawGesture").positionCount);
        }

        [Fact]
        public void CollectedStrokeIsSavedWrittenAndKnownAfterARestart()
        {
            // Copies the asset folders into the temp directory and points dataPath at the copy, so
            // the stroke written later lands there and not in the project's own files.
            foreach (string dir in new[] { "Resources", "MyFrame", "StreamingAssets" })
                foreach (string file in Directory.GetFiles(Path.Combine(Application.dataPath, dir), "*", SearchOption.AllDirectories))
                {
                    string copy = Path.Combine(temp, "data", Path.GetRelativePath(Application.dataPath, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
            Application.dataPath = Path.Combine(temp, "data");
            Engine.Reset();
            Load("Example");
            Frames(1);
            Run("click " + Collect + "BtnSwitch");
            Assert.True(Active(Collect + "PanelCollect"));
            Run("click " + Collect + "PanelCollect/BtnStart");
            // Starting collection with no name typed is refused, so no start message is logged.
            Assert.False(Logged("开始采集"));
            Run("type " + Collect + "PanelCollect/InputName Hook", "key S", "click " + Collect + "PanelCollect/BtnStart");
            NoErrors();
            Assert.Equal("开始采集 Hook 手势~~~", Get<Text>(Root + "TipBox/Tip").text);
            // The stroke goes right, then up; pressing S and clicking Save each save it, so the
            // second save is reported as a duplicate.
            Run("drag /MainUI/DrawGesture 300 900 800 900 800 1300", "key S", "click " + Collect + "PanelCollect/BtnSave");
            Assert.EndsWith("保存成功~~~\n未保存,存在重复项了~~~", Get<Text>(Root + "TipBox/Tip").text);
            // Writes the collected strokes to disk, and the reset below proves they are read back:
            // after a fresh scene load the same stroke is recognised as Hook.
            Run("click " + Collect + "PanelCollect/BtnWrite");

            Engine.Reset();
            Load("Example");
            Run("drag /MainUI/DrawGesture 300 900 800 900 800 1300");
            Assert.Equal("Hook", DrawGesture.Instance.LatelyResult);
        }
    }

    /// <summary>The rules under the dialogs and the gestures.</summary>
    public class DialogGestureRuleTests : TestBase
    {
        /// <summary>
        /// Calls a private instance method by name; if none is found, GetMethod returns null and
        /// Invoke throws NullReferenceException.
        /// </summary>
        static object Private(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Fact]
        public void ConversationInterleavesUnequalRoles()
        {
            ConversitionItem item = new ConversitionItem(false, null,
                new DialogRoleInfo(1, "A", null, "a1|a2|a3"), new DialogRoleInfo(2, "B", null, "b1"));
            // Roles take turns sentence by sentence; once B runs out after b1, A's remaining a2
            // and a3 follow in order.
            Assert.Equal(new[] { "a1", "b1", "a2", "a3" }, item.queueSentence.Select(s => s.Sentence));
        }

        [Fact]
        public void RoleSplitsItsSentencesOnBars()
        {
            DialogRoleInfo role = new DialogRoleInfo(3, "C", null, "x||y");
            role.posFlag = 1;
            // Splitting on "|" keeps the empty piece between two bars as an empty sentence.
            Assert.Equal(new[] { "x", "", "y" }, role.content.Select(s => s.Sentence));
            SentenceItem first = role.DeQueueContent();
            // A dequeued sentence carries its role's sid, and the posFlag set after construction.
            Assert.Equal(3, first.sid);
            Assert.Equal(1, first.posFlag);
        }

        [Fact]
        public void ClickFlagIsConsumedByOneRead()
        {
            DialogFrame frame = new GameObject("Frame").AddComponent<DialogFrame>();
            frame.IsClickFlag = true;
            Assert.True(frame.IsClickFlag);
            // Reading the flag returns true once and clears it, so the second read is false.
            Assert.False(frame.IsClickFlag);
        }

        [Fact]
        public void GestureSectorsRecognitionAndNoise()
        {
            Load("Example");
            DrawGesture draw = DrawGesture.Instance;
            // Sectors are 45° wide and centred on multiples of 45°: 22.4 stays in 0, 22.5 starts
            // 1, 67.5 starts 2, and from 337.5 the angle wraps back to sector 0.
            Assert.Equal(new[] { 0, 1, 1, 2, 7, 0 }, new[] { 22.4f, 22.5f, 67.4f, 67.5f, 337.4f, 337.5f }.Select(a => (int)Private(draw, "CalculateGesture8Part", a)));
            List<int> noisy = new List<int> { 6, 6, 6, 3, 0, 0, 5 };
            // The expected result collapses runs into one direction and drops the single 3 and 5,
            // keeping only repeated directions (6 three times, 0 twice).
            Assert.Equal(new[] { 6, 0 }, (List<int>)Private(draw, "RemoveInvalid", noisy));
            draw.StartCollectionWithName("L2");
            // Saves "6_0" under the new name L2, but the lookup still returns L, the stored name
            // for the same string.
            draw.SaveNewRecognitionString("6_0");
            Assert.Equal("L", draw.GetResultByRecos("6_0"));
        }
    }
}
