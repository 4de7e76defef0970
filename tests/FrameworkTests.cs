/*
 * Exercises the library's generic singleton and pager bases and its delay and async-load helpers.
 * Each test drives Unity objects through TestBase's scene loading, frame stepping and simulated
 * seconds, then checks what the bases did. Small subclasses declared first count their own Init or
 * InitComponent calls, or record what they see. This lets the tests tell which component a base
 * picked, how often it initialised it, and in what order it resolved its fields. The only shared
 * state between steps is the static Instance that each base keeps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Counts Init calls so a test can tell which of several components the singleton base chose to
    /// initialise.
    /// </summary>
    public class CountingSingle : SingleFramework<CountingSingle>
    {
        public int inits;
        public override void Init() { inits++; }
    }

    public class TestPager : BasePager<TestPager>
    {
        public override int pagerID { get { return 7; } }
        public override void InitComponent() { }
        public override void BindingEvent() { }
    }

    /// <summary>
    /// Throws on a second InitComponent and copies PageGameObject from inside it, so one assertion
    /// proves both that the page is resolved before InitComponent runs and that InitComponent runs
    /// only once.
    /// </summary>
    public class SelfReadingPager : BasePager<SelfReadingPager>
    {
        public int inits;
        public GameObject found;
        public override int pagerID { get { return 8; } }
        public override void InitComponent()
        {
            if (++inits > 1) throw new System.Exception("InitComponent ran again");
            found = PageGameObject;
        }
        public override void BindingEvent() { }
    }

    /// <summary>The library's singletons, pages and timing helpers, as the game's scripts use them.</summary>
    public class FrameworkTests : TestBase
    {
        [Fact]
        public void SingleFrameworkIsFoundOrCreatedAndInitsOnce()
        {
            // No scene holds a CountingSingle yet, so reading Instance must create a GameObject
            // named after the type.
            Assert.Equal("CountingSingle", SingleFramework<CountingSingle>.Instance.name);
            Engine.RegisterScene("TwoSingles", () =>
            {
                new GameObject("A").AddComponent<CountingSingle>();
                new GameObject("B").AddComponent<CountingSingle>();
            });
            // The scene adds A and then B in one build, so two components of the same type exist
            // at once.
            Load("TwoSingles");
            CountingSingle first = Get<CountingSingle>("/A"), last = Get<CountingSingle>("/B");
            // The component added last becomes Instance. It alone is initialised, and the earlier
            // one is disabled instead of being initialised.
            Assert.Same(last, SingleFramework<CountingSingle>.Instance);
            Assert.Equal(1, last.inits);
            Assert.Equal(0, first.inits);
            Assert.False(first.enabled);
        }

        [Fact]
        public void SingleFrameworkWithPrefabThrowsWhenAbsent()
        {
            // ShowTip has no object in the empty test scene, so the prefab-backed singleton throws
            // rather than returning null.
            Assert.Throws<System.Exception>(() => SingleFrameworkWithPrefab<ShowTip>.Instance);
        }

        [Fact]
        public void BasePagerTakesItsFirstChildAndRefusesASecondPageWithItsID()
        {
            GameObject host = new GameObject("TestPager");
            GameObject page = new GameObject("TestPage");
            // The page is parented before the pager is added, so the pager can take it as its
            // first child while it initialises.
            page.transform.SetParent(host.transform);
            TestPager pager = host.AddComponent<TestPager>();
            Assert.Same(pager, BasePager<TestPager>.Instance);
            Assert.Same(page, pager.PageGameObject);
            // Hide and Show act on the page child's activeSelf, not on the pager's own GameObject.
            pager.Hide();
            Assert.False(page.activeSelf);
            pager.Show();
            Assert.True(page.activeSelf);

            GameObject other = new GameObject("Other");
            new GameObject("OtherPage").transform.SetParent(other.transform);
            // A second TestPager has the same pagerID, 7, so loading it must throw instead of
            // registering a second page under that ID.
            TestPager second = other.AddComponent<TestPager>();
            Assert.Throws<System.Exception>(() => second.CheckOrLoadObject());

            GameObject reader = new GameObject("SelfReadingPager");
            GameObject readerPage = new GameObject("SelfReadingPage");
            readerPage.transform.SetParent(reader.transform);
            SelfReadingPager selfReading = reader.AddComponent<SelfReadingPager>();
            Assert.Same(readerPage, selfReading.PageGameObject);
            Assert.Same(readerPage, selfReading.found);
        }

        [Fact]
        public void DelayExecuteRunsOnceQueuedAndUntil()
        {
            List<string> done = new List<string>();
            // Simulated time starts at 0 here. The single item is due at 0.5 s, and the queued
            // items run one after another, each one second after the previous one, from when
            // StartDelayQueues is called.
            DelayExecute delay = SingleFramework<DelayExecute>.Instance;
            delay.DelayTodoOnce(new DelayItem(() => done.Add("once"), 0.5f));
            delay.EnQueue(new DelayItem(() => done.Add("q1"), 1));
            delay.EnQueue(new DelayItem(() => done.Add("q2"), 1));
            delay.StartDelayQueues();
            ReferenceParameter flag = new ReferenceParameter(false);
            delay.DelayUntil(p => p.ME_BOOL, flag, () => done.Add("until"));

            // At 0.4 s nothing has run. At 0.6 s only "once" has run, at 1.1 s "q1" has run, and
            // at 2.1 s "q2" has run.
            Seconds(0.4f);
            Assert.Empty(done);
            Seconds(0.2f);
            Assert.Equal(new[] { "once" }, done);
            Seconds(0.5f);
            Assert.Equal(new[] { "once", "q1" }, done);
            Seconds(1);
            Assert.Equal(new[] { "once", "q1", "q2" }, done);
            // DelayUntil polls its predicate on the ReferenceParameter each frame, so "until"
            // appears within two frames of the flag turning true.
            flag.ME_BOOL = true;
            Frames(2);
            Assert.Equal("until", done[3]);
            // Every finished delay removes its coroutine entry, so nothing is left in
            // dicCoroutines.
            Assert.Empty(delay.dicCoroutines);

            delay.EnQueue(new DelayItem(() => done.Add("stopped"), 1));
            delay.StartDelayQueues();
            // Stopping the queues before the first one-second item is due means it never runs,
            // even 1.5 s later.
            delay.StopDelayQueues();
            Seconds(1.5f);
            Assert.DoesNotContain("stopped", done);
        }

        [Fact]
        public void AsyncLoadManagerCallsBackWhenEveryLoadIsOver()
        {
            int calls = 0;
            // Each new CoroutineInfo registers itself with the manager by its ID. The second ID-2
            // info takes the place of the first, so the counter reads 2 and not 3.
            AsyncLoadManager.Instance.OnAllOverCallBack(() => calls++);
            CoroutineInfo a = new CoroutineInfo(1);
            CoroutineInfo replaced = new CoroutineInfo(2);
            CoroutineInfo b = new CoroutineInfo(2);
            Assert.Equal(2, AsyncLoadManager.Instance.pipeLineAllCounter);
            a.coroutineState = CoroutineState.Over;
            Assert.Equal(0, calls);
            // The callback fires once, when the last registered info turns Over. The counter then
            // drops back to 0, and the replaced info is never waited on.
            b.coroutineState = CoroutineState.Over;
            Assert.Equal(1, calls);
            Assert.Equal(0, AsyncLoadManager.Instance.pipeLineAllCounter);
        }

        [Fact]
        public void PlayerReportsAnUnknownScene()
        {
            // An unknown scene name passed on the command line makes Main return exit code 1.
            Assert.Equal(1, Player.Program.Main(new[] { "Nowhere" }));
        }
    }
}
