/*
 * Calls the library's file, hash, log, math, time and conversion helpers, its key-value stores,
 * and its event, pipeline and message buses the way the game calls them. The Listener component
 * implements all three bus interfaces and appends what it hears to one static list, which each
 * test clears in the constructor. This lets every test compare the exact order of calls.
 * File-based tests write under TestBase's temp folder. The log and time tests change global
 * settings and restore them in finally blocks, so later tests see the original values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every call any bus makes is appended to the shared heard list, tagged with the object name
    /// or the pipeline phase and order.
    /// </summary>
    public class Listener : MonoBehaviour, ED_IEventTrigger, IExecOrder, IMessageBaseReceive
    {
        public static List<string> heard = new List<string>();
        public int order, responses;
        public ED_EventCode ed_EventCodeEnum { get { return ED_EventCode.Test; } }
        public void ResponseEvent(object[] data) { responses++; heard.Add(name + ":" + string.Join(",", data)); }
        public int ExecuteOrderNum { get { return order; } }
        public void UniteAwake() { heard.Add("awake " + order); }
        public void UniteStart() { heard.Add("start " + order); }
        public MessageCode GetMessageCode() { return MessageCode.Test; }
        public void MessageBagReceive(object[] infos) { heard.Add(name + ":" + infos[0]); }
    }

    /// <summary>
    /// A distinct subclass, so a test can place two Listener types on one object, or give the
    /// pipeline more than one type to pick from.
    /// </summary>
    public class OtherListener : Listener { }

    /// <summary>
    /// Plain data for the stores that save whole objects and for the generic resource tables.
    /// </summary>
    public class Score { public int best; public string who; }

    /// <summary>The library's helpers, stores and buses, called as their callers call them.</summary>
    public class LibraryTests : TestBase
    {
        public LibraryTests() { Listener.heard.Clear(); }

        /// <summary>
        /// Creates one listener per order, using OtherListener for order 3, and adds the event bus
        /// last in the same scene.
        /// </summary>
        static void Listeners(params int[] orders)
        {
            Engine.RegisterScene("Listeners", () =>
            {
                foreach (int order in orders)
                    new GameObject("L" + order).AddComponent(order == 3 ? typeof(OtherListener) : typeof(Listener)).GetComponent<Listener>().order = order;
                new GameObject("Bus").AddComponent<ED_EventManager>();
            });
            Load("Listeners");
        }

        [Fact]
        public void KeyValueStoreKeepsAFileAKey()
        {
            C_PlayerPrefs prefs = C_PlayerPrefs.Instance;
            // A missing key reads as the empty string, and a non-ASCII value comes back unchanged.
            Assert.Equal("", prefs.GetString("name"));
            prefs.SetString("name", "小明");
            prefs.SetTObject("best", new Score { best = 7, who = "a" });
            Assert.Equal("小明", prefs.GetString("name"));
            Assert.Equal(7, prefs.GetTObject<Score>("best").best);
            // Each stored object is written to its own file, named after the key, under
            // cache_playerprefs. A key containing a slash is refused with an exception.
            Assert.True(File.Exists(Path.Combine(temp, "cache_playerprefs", "best")));
            Assert.Throws<Exception>(() => prefs.SetString("a/b", "x"));
        }

        [Fact]
        public void EncryptedPrefsKeepRemovedAdsForTheNextStart()
        {
            Assert.False(CPlayerPrefs.HasKey("_isRemoveAds"));
            StaticPlayerPrefs.RemoveAds();
            // Clearing the static flag and reloading proves RemoveAds wrote it to the encrypted
            // prefs, ready for the next start.
            StaticPlayerPrefs.isRemoveAds = false;
            StaticPlayerPrefs.GetPlayerPrefs();
            Assert.True(StaticPlayerPrefs.isRemoveAds);
            Assert.True(CPlayerPrefs.GetBool("_isRemoveAds", false));
        }

        [Fact]
        public void FileHelperListsFiltersAndFindsRepeats()
        {
            string dir = Path.Combine(temp, "files");
            foreach (string f in new[] { "a.png", "b.txt", "sub/d.png", "sub/a.png", "skip/e.png" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, f)));
                File.WriteAllText(Path.Combine(dir, f), f);
            }
            List<string> found = new List<string>();
            // A recursive search for png files, given "Skip", leaves out the folder named skip
            // even though the case differs, and finds the other three pngs.
            Func_FileHelper.GetAllFiles(dir, found, true, "png", "", "Skip");
            Assert.Equal(new[] { "a.png", "sub/a.png", "sub/d.png" }, found.Select(f => Path.GetRelativePath(dir, f)).OrderBy(f => f));
            found.Clear();
            // A non-recursive search that excludes txt keeps only the top-level png.
            Func_FileHelper.GetAllFiles(dir, found, false, "", "txt", "");
            Assert.Equal(new[] { "a.png" }, found.Select(Path.GetFileName));
            // found already holds a.png, and the duplicate search adds the three pngs it finds, so
            // the list ends at 4. The first a.png is keyed by its name, and the repeat in sub is
            // keyed by the first one's path followed by a dot and a suffix.
            Dictionary<string, string> repeats = Func_FileHelper.GetRepeatFiles(dir, found, "png", "");
            Assert.Equal(Path.Combine(dir, "a.png"), repeats["a.png"]);
            Assert.Equal(Path.Combine(dir, "sub/a.png"), repeats.Single(p => p.Key.StartsWith(Path.Combine(dir, "a.png") + ".")).Value);
            Assert.Equal(4, found.Count);
        }

        [Fact]
        public void FileHelperReadsWritesAndChecksPaths()
        {
            string file = Path.Combine(temp, "t.json");
            // Writing returns 0 on success and -1 when the folder does not exist. Reading a
            // missing file returns an empty string.
            Assert.Equal(0, Func_FileHelper.WrittingText2File(file, "{}"));
            Assert.Equal("{}", Func_FileHelper.ReadingTextFromFile(file));
            Assert.Equal(-1, Func_FileHelper.WrittingText2File(Path.Combine(temp, "no", "t.json"), "{}"));
            Assert.Equal("", Func_FileHelper.ReadingTextFromFile(Path.Combine(temp, "none")));
            // CheckExtension expects the dot to be part of the extension.
            Assert.True(Func_FileHelper.CheckIsExist(file) && Func_FileHelper.CheckExtension(file, ".json") && !Func_FileHelper.CheckExtension(file, "json"));
            Assert.True(Func_FileHelper.IsDirectoryAndExists(temp) && !Func_FileHelper.IsDirectoryAndExists(file));
            // Both path helpers cut everything before Assets. A path that already starts with
            // Assets is returned as it is.
            Assert.Equal("Assets/a.png", Func_FileHelper.GetRelativePath("C:/p/Assets/a.png", "Assets"));
            Assert.Equal("Assets/Tex/a.png", Func_FileHelper.DealFilePath2Assets("D:/Proj/Assets/Tex/a.png"));
            Assert.Equal("Assets/x", Func_FileHelper.DealFilePath2Assets("Assets/x"));

            Func_FileHelper.WriteToPersistentDataPath("long text", "p.txt", FileMode.Create, Encoding.UTF8);
            // FileMode.Create truncates, so the shorter second text leaves nothing of the first
            // behind.
            Func_FileHelper.WriteToPersistentDataPath("short", "p.txt", FileMode.Create, Encoding.UTF8);
            Assert.Equal("short", Func_FileHelper.ReadFromPersistentDataPath("p.txt", Encoding.UTF8));
            Assert.Equal("", Func_FileHelper.ReadFromPersistentDataPath("none.txt", Encoding.UTF8));
            // The text is read back with the same encoding it was written with, so a non-ASCII
            // character survives a Latin-1 round trip.
            Func_FileHelper.WriteToPersistentDataPath("café", "l.txt", FileMode.Create, Encoding.Latin1);
            Assert.Equal("café", Func_FileHelper.ReadFromPersistentDataPath("l.txt", Encoding.Latin1));
            Func_FileHelper.Write_T_ToPersistentDataPath(new Score { best = 3, who = "b" }, "s.json", FileMode.Create, Encoding.UTF8);
            Assert.Equal("b", Func_FileHelper.Read_T_FromPersistentDataPath<Score>("s.json", Encoding.UTF8).who);
        }

        [Fact]
        public void HashesAreLowercaseHexAndEmptyForAMissingFile()
        {
            string file = Path.Combine(temp, "abc.txt");
            File.WriteAllText(file, "abc");
            // HashHelper hashes the contents of a file and returns lowercase hex. A missing file
            // gives an empty string rather than an exception.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashHelper.ComputeMD5(file));
            Assert.Equal("352441c2", HashHelper.ComputeCRC32(file));
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", HashHelper.ComputeSHA1(file));
            Assert.Equal("", HashHelper.ComputeCRC32(file + ".none"));
            // MD5Tool hashes the string itself and returns the same digest in uppercase.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", MD5Tool.GetMD5("abc"));
        }

        [Fact]
        public void LogHelperWritesTheConsoleAndTheFileEachOnItsSwitch()
        {
            string oldPath = LogHelper.path;
            LogHelper.path = Path.Combine(temp, "LogFile.txt");
            try
            {
                // EnableLog switches console output and isWriteLog switches file output. "one"
                // goes to both, "two" only to the file, and "four" only to the console.
                LogHelper.Log("one");
                LogHelper.EnableLog = false;
                LogHelper.LogWarning("two");
                // The exception is written to the file as its ToString text, and it still reaches
                // the console with EnableLog off.
                LogHelper.Exception(new InvalidOperationException("three"));
                LogHelper.EnableLog = true;
                LogHelper.isWriteLog = false;
                LogHelper.LogError("four");
                LogHelper.EnableLog = false;
                LogHelper.isWriteLog = true;
                // Logging null with only the file switch on writes an empty line, which gives the
                // file its trailing blank line.
                LogHelper.Log(null);
                Assert.Equal(new[] { "one", "Exception: InvalidOperationException: three", "Error: four" }, Engine.log);
                Assert.Equal("one\ntwo\nSystem.InvalidOperationException: three\n\n", File.ReadAllText(LogHelper.path));
            }
            finally
            {
                LogHelper.path = oldPath;
                LogHelper.EnableLog = LogHelper.isWriteLog = true;
            }
        }

        [Fact]
        public void AnglesDistancesAndConversions()
        {
            Assert.Equal(90, AngleTransform.radian2angle(Mathf.PI / 2), 3);
            Assert.Equal(Math.PI, AngleTransform.angle2radian(180), 5);
            Vector3[] dirs = { new Vector3(1, 0), new Vector3(1, 1), new Vector3(0, 1), new Vector3(-1, 1), new Vector3(-1, 0), new Vector3(-1, -1), new Vector3(0, -1), new Vector3(1, -1) };
            // Angles are measured counterclockwise from +x in the range 0 to 360, so (1, -1) gives
            // 315 rather than -45.
            Assert.Equal(new[] { 0, 45, 90, 135, 180, 225, 270, 315 }, dirs.Select(d => (int)Math.Round(Func_MathHelper.GetAngelByTwoVector3(d))));
            Assert.Equal(180, Func_MathHelper.Rad_2_Deg(Func_MathHelper.Deg_2_Rad(180)), 3);
            // One degree of longitude at the equator is about 111,319.49 metres.
            Assert.Equal(111319.49, GetDistanceWithLatLon.GetDistance(0, 0, 0, 1), 1);
            Assert.Equal(12, Func_DataTypeTranser.str_2_int("12"));
            // With the second argument true, a null string converts to 0. Without it, the call
            // throws ArgumentNullException.
            Assert.Equal(0, Func_DataTypeTranser.str_2_int(null, true));
            Assert.Throws<ArgumentNullException>(() => Func_DataTypeTranser.str_2_int(null));
            Assert.Equal(0, Func_DataTypeTranser.str_2_double(null, true));
            // The input is built with ToString, so it uses the current culture's decimal
            // separator, the same one the parser reads.
            Assert.Equal(2.5f, Func_DataTypeTranser.str_2_float((2.5).ToString()));
            Assert.Equal(typeof(TypeHelp), TypeHelp._GetType("TypeHelp"));
            Assert.Null(TypeHelp._GetType("NoSuchType"));
            Assert.Equal("file://" + Application.dataPath + "/StreamingAssets/BuildABs/", GeneralVariable.AssetBundlePath);
            Image image = new GameObject("I").AddComponent<RectTransform>().gameObject.AddComponent<Image>();
            Assert.True(image.IsSameOrSubclassOf<Graphic>() && !image.IsSameOrSubclassOf<Text>());
        }

        [Fact]
        public void TimeSpansGoBothWaysInEachUnit()
        {
            // The current zone is saved so the finally block can restore it.
            string zone = Environment.GetEnvironmentVariable("TZ");
            // A zone on summer time now, which it did not keep on 1 January 1970.
            bool north = TimeZoneInfo.FindSystemTimeZoneById("America/New_York").IsDaylightSavingTime(DateTime.UtcNow);
            // Setting TZ and clearing the cached zone data makes DateTime.Now follow the chosen
            // zone for the rest of the test.
            Environment.SetEnvironmentVariable("TZ", north ? "America/New_York" : "Australia/Sydney");
            TimeZoneInfo.ClearCachedData();
            try
            {
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                Assert.InRange(TimeTransform.GetTimeSpanWithTimeNow() - now, -1, 2);
                Assert.InRange((TimeTransform.GetTimeWithTimeSpan(now) - DateTime.Now).TotalSeconds, -2, 1);
                foreach (TimeTransform._TimeType unit in Enum.GetValues(typeof(TimeTransform._TimeType)))
                {
                    double span = TimeTransform.GetTimeSpanWithTimeNow(unit);
                    // The tolerance is half of one unit plus a second, indexed by the enum's
                    // value. This assumes the enum runs seconds, minutes, hours, days, so that
                    // days allows 43,201 s each way.
                    double half = new[] { 1, 60, 3600, 86400 }[(int)unit] / 2.0 + 1;
                    Assert.InRange((TimeTransform.GetTimeWithTimeSpan(span, unit) - DateTime.Now).TotalSeconds, -half, half);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void EventManagerCallsEachCodesListenersInOrder()
        {
            Listeners(1, 2);
            // Both listeners hear the event in creation order, and the arguments are joined as
            // "5,x".
            ED_EventManager.Instance.TriggerEvent(ED_EventCode.Test, 5, "x");
            Assert.Equal(new[] { "L1:5,x", "L2:5,x" }, Listener.heard);
            Engine.Reset();
            // After Reset, a new bus has no listeners, so nothing more is heard.
            new GameObject("Bus").AddComponent<ED_EventManager>().TriggerEvent(ED_EventCode.Test, 1);
            Assert.Equal(2, Listener.heard.Count);

            Engine.Reset();
            GameObject both = new GameObject("L");
            Listener first = both.AddComponent<Listener>(), second = both.AddComponent<OtherListener>();
            // Two listener components on one GameObject are each called once.
            new GameObject("Bus").AddComponent<ED_EventManager>().TriggerEvent(ED_EventCode.Test);
            Assert.Equal(new[] { 1, 1 }, new[] { first.responses, second.responses });
        }

        [Fact]
        public void PipelineWakesHighestOrderFirstOncePerType()
        {
            Engine.RegisterScene("Pipeline", () =>
            {
                foreach (int order in new[] { 1, 3, 5 })
                    new GameObject("L" + order).AddComponent(order == 3 ? typeof(OtherListener) : typeof(Listener)).GetComponent<Listener>().order = order;
                new GameObject("Pipe").AddComponent<ExecutionPipeline>();
            });
            Load("Pipeline");
            // Every awake runs before any start. OtherListener (order 3) goes first, and only one
            // of the two plain Listeners, L1, is called.
            Assert.Equal(new[] { "awake 3", "awake 1", "start 3", "start 1" }, Listener.heard);
        }

        [Fact]
        public void DispatcherSendsToEachReceiverOnce()
        {
            MessageDispatcher bus = MessageDispatcher.Instance;
            bus._SendMessageBag(MessageCode.Test, "lost");
            // Sending with no receiver registered only logs a warning.
            Assert.True(Logged("当前消息无相关接收者~~~"));
            Listener a = new GameObject("A").AddComponent<Listener>(), b = new GameObject("B").AddComponent<Listener>();
            bus._RegisterMessageBagReceiver(a);
            bus._RegisterMessageBagReceiver(b);
            // Registering the same receiver twice logs a warning, and it still receives each
            // message only once.
            bus._RegisterMessageBagReceiver(a);
            Assert.True(Logged("重复注册消息~~~"));
            bus._SendMessageBag(MessageCode.Test, "hi");
            Assert.Equal(new[] { "A:hi", "B:hi" }, Listener.heard);
        }

        [Fact]
        public void ResourceTablesLookUpByName()
        {
            // The Score type argument only keys a separate table instance. Entries are looked up
            // by name, and unknown names return null.
            Sprites_Cool<Score>.Instance.dicSprites.Add("s", new _Sprite(1, "s", null));
            AudioClips_Cool<Score>.Instance.dicAudioClips.Add("a", new _AudioClip(2, "a", new AudioClip("a")));
            Prefabs_Cool<Score>.Instance.dicPrefabs.Add("p", new _Prefab(3, "p", new GameObject("p")));
            Assert.Equal(1, Sprites_Cool<Score>.Instance.GetSpriteByName("s").sprite_ID);
            Assert.Equal("a", AudioClips_Cool<Score>.Instance.GetAudioClipByName("a").audioClip_audioClip.name);
            Assert.Equal("p", Prefabs_Cool<Score>.Instance.GetPrefabByName("p").prefab_GameObject.name);
            Assert.Null(Sprites_Cool<Score>.Instance.GetSpriteByName("x"));
            Assert.Null(AudioClips_Cool<Score>.Instance.GetAudioClipByName("x"));
            Assert.Null(Prefabs_Cool<Score>.Instance.GetPrefabByName("x"));
        }
    }
}
