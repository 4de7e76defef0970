/*
 * Plays the Example scene to check the digit counter, the two virtual joysticks, page dragging,
 * scene loading, start-up bundle loading, the pet pool, letter spacing, input listening,
 * double-Escape quit, shader mounting and tag/layer helpers. Pointer tests pass screen pixels, and
 * the asserted world positions fit the mapping ((x-540)/100, (y-960)/100). ExampleRuleTests covers
 * the limits underneath: too many digits, the gradient mesh colours, and pool culling and instance
 * limits on pools built in code.
 */
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The example scene, part 2: numbers, joysticks, pages, loading, pools and effects.</summary>
    public class ExampleTests : TestBase
    {
        static string Digits()
        {
            // Joins the sprite names of the active digit images; it reads "" while the number is
            // still jumping and no digits are shown.
            return string.Concat(Obj("/MainUI/CNums/Nums").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<Image>().sprite.name));
        }

        static void LoadExample()
        {
            Load("Example");
            Frames(1);
        }

        [Fact]
        public void NumbersJumpThenShowTheirDigitsInGradient()
        {
            LoadExample();
            Get<CNums>("/MainUI/CNums").ChangedNum(22002);
            Frames(20);
            // Twenty frames after a change the digits are hidden and the holder is raised; one
            // second later the digits show and the holder is back at y 0.
            Assert.True(Obj("/MainUI/CNums/Nums").transform.localPosition.y > 0);
            Assert.Equal("", Digits());
            Seconds(1);
            Assert.Equal("22002", Digits());
            Assert.Equal(0, Obj("/MainUI/CNums/Nums").transform.localPosition.y);
            IList<UIVertex> mesh = Get<Image>("/MainUI/CNums/Nums/Num_0").vertices;
            // The first two vertices of a digit carry the two gradient colours.
            Assert.Equal((Color32)new Color(1, 0.9f, 0.2f), mesh[0].color);
            Assert.Equal((Color32)new Color(1, 0.4f, 0), mesh[1].color);
            Seconds(2);
            Assert.Equal("22002", Digits());
            // A seven-digit number still fits the available digit images, unlike the nine digits
            // in NumbersWithMoreDigitsThanImagesFail.
            Get<CNums>("/MainUI/CNums").ChangedNum(3445234);
            Seconds(1);
            Assert.Equal("3445234", Digits());
        }

        [Fact]
        public void JoysticksFollowThePointerWithinTheirBorder()
        {
            LoadExample();
            Transform knob = Obj("/MainUI/FixedAxis/Knob").transform;
            // The knob rests at x -3, which is pixel 240; moving 60 px right moves it to -2.4.
            Engine.PointerDown(knob.gameObject, new Vector2(240, 360));
            Engine.PointerMove(new Vector2(300, 360));
            Frames(1);
            Assert.Equal(-2.4f, knob.position.x, 3);
            // The pointer asks for 3 units of travel, but the border clamps the knob to 1.5 from
            // rest, at -1.5; direction and distance then read as asserted.
            Engine.PointerMove(new Vector2(540, 360));
            Frames(1);
            Assert.Equal(-1.5f, knob.position.x, 3);
            Assert.Equal(new Vector3(-1, 0, 0), FixedVirtualAxis.direction);
            Assert.Equal(1.5f, FixedVirtualAxis.distance, 3);
            Engine.PointerUp();
            Frames(1);
            Assert.Equal(-3, knob.position.x, 3);
            Assert.Equal(0, FixedVirtualAxis.distance);

            // The floating stick appears where pressed: pixel (800,400) maps to (2.6,-5.6), and
            // 100 px up gives direction up at distance 1.
            Engine.PointerDown(Obj("/MainUI/FloatAxis"), new Vector2(800, 400));
            Engine.PointerMove(new Vector2(800, 500));
            Frames(1);
            Assert.True(Active("/MainUI/FloatAxis/Out"));
            Assert.Equal(new Vector3(2.6f, -5.6f, 0), Obj("/MainUI/FloatAxis/Out").transform.position);
            Assert.Equal(new Vector3(0, 1, 0), FloatVirtualAxis.direction);
            Assert.Equal(1, FloatVirtualAxis.distance, 3);
            Engine.PointerUp();
            Frames(1);
            Assert.False(Active("/MainUI/FloatAxis/Out"));
            Assert.Equal(Vector3.zero, FloatVirtualAxis.direction);

            // A clone without a UI camera logs its warning on the next frame, not when it is
            // created.
            Object.Instantiate(Obj("/MainUI/FloatAxis")).GetComponent<FloatVirtualAxis>().UICamera = null;
            Assert.False(Logged("虚拟轴未绑定摄像机~~~"));
            Frames(1);
            Assert.True(Logged("虚拟轴未绑定摄像机~~~"));
        }

        [Fact]
        public void PageImageStaysUnderTheDraggingPointer()
        {
            LoadExample();
            Run("drag /MainUI/OnePager/OnePage/Cell5/Img 540 1360 700 1500");
            // The drag ends at pixel (700,1500), which maps to (1.6,5.4), so the image ends
            // exactly under the pointer.
            Assert.Equal(new Vector3(1.6f, 5.4f, 0), Obj("/MainUI/OnePager/OnePage/Cell5/Img").transform.position);
        }

        [Fact]
        public void LoadingScreenCountsUpOpensTheSceneAndHides()
        {
            LoadExample();
            Loading loading = SingleFrameworkWithPrefab<Loading>.Instance;
            loading.AsyncLoadScene("Home");
            // Asked while a load is running, this second request is ignored; the scene that opens
            // is Home.
            loading.AsyncLoadScene("LV_1");
            Assert.True(Active("/Loading/Main"));
            Frames(60);
            int shown = int.Parse(Get<Text>("/Loading/Main/Scrollbar/NumValue").text.TrimEnd('%'));
            // After 60 frames the percentage is between 40 and 46, and the scrollbar size equals
            // that percentage as a fraction.
            Assert.InRange(shown, 40, 46);
            Assert.Equal(shown / 100f, Get<Scrollbar>("/Loading/Main/Scrollbar").size, 3);
            Sprite top = Get<Image>("/Loading/Main/BackGround/LayerTop").sprite;
            Seconds(1.3f);
            Assert.Equal("Home", Engine.sceneName);
            // The top background layer has changed its sprite by the time the scene opens; two
            // frames later the screen reads 100% and hides.
            Assert.NotEqual(top, Get<Image>("/Loading/Main/BackGround/LayerTop").sprite);
            Frames(2);
            Assert.Equal("100%", Get<Text>("/Loading/Main/Scrollbar/NumValue").text);
            Assert.False(Active("/Loading/Main"));
        }

        [Fact]
        public void StartUpLoadingClosesOnceTheBundleIsIn()
        {
            LoadExample();
            // The loading bar shows at start-up and closes within three frames, once the bundle
            // has loaded its sprites.
            Assert.True(Active("/ShowTip/Canvas/Root/LoadingBG"));
            Frames(3);
            Assert.False(Active("/ShowTip/Canvas/Root/LoadingBG"));
            Assert.Equal("icon_star", Sample_Cool.Instance.GetSpriteByName("icon_star").sprite.name);
            Assert.Null(Sample_Cool.Instance.GetSpriteByName("missing"));

            // Pointing dataPath at the empty temp directory makes the bundle file missing; loading
            // still closes, and the error appears in the text panel.
            Application.dataPath = temp;
            Engine.Reset();
            LoadExample();
            Frames(10);
            Assert.False(Active("/ShowTip/Canvas/Root/LoadingBG"));
            Assert.StartsWith("error:Couldn't open file", Get<Text>("/ShowTip/Canvas/Root/Panels/MaskBlock_Text/Panel/Content").text);
        }

        [Fact]
        public void PetPoolPreloadsSpawnsWithinItsLimitThroughTheHandler()
        {
            List<string> made = new List<string>();
            // Routes the pool's instantiation through a recording delegate; the field is static,
            // so finally clears it for the tests that follow.
            InstanceHandler.InstantiateDelegates = (prefab, pos, rot) =>
            {
                made.Add(prefab.name);
                return Object.Instantiate(prefab, pos, rot);
            };
            try
            {
                Load("Example");
                Transform pool = Obj("/PetPrefabsPool").transform;
                Assert.Equal(1, pool.childCount);
                Frames(3);
                // The pool starts with one instance and has its second a few frames later, both
                // made through the delegate.
                Assert.Equal(2, pool.childCount);
                Assert.Equal(new[] { "no0010_3", "no0010_3" }, made);
                SpawnPool pets = PoolManager.Pools["PetPrefabs"];
                Transform a = pets.Spawn("no0010_3"), b = pets.Spawn("no0010_3");
                Assert.True(a.gameObject.activeSelf && b.gameObject.activeSelf);
                // With both instances in use, a third spawn hands back the first one instead of
                // making a new one, so the pool keeps two children.
                Assert.Same(a, pets.Spawn("no0010_3"));
                Assert.Equal(2, pool.childCount);
            }
            finally { InstanceHandler.InstantiateDelegates = null; }
        }

        [Fact]
        public void LetterSpacingSpreadsCentredLines()
        {
            LoadExample();
            Text text = Get<Text>("/MainUI/LetterSpacing");
            // Each glyph quad takes six vertices, so every sixth vertex gives one x per character.
            float[] spaced = text.vertices.Where((v, i) => i % 6 == 0).Select(v => v.position.x).ToArray();
            text.GetComponent<LetterSpacing>().enabled = false;
            Frames(1);
            float[] plain = text.vertices.Where((v, i) => i % 6 == 0).Select(v => v.position.x).ToArray();
            float[] offsets = spaced.Zip(plain, (s, p) => s - p).ToArray();
            // Each character moves 4 units from the next, centred on its line: for the 6-character
            // line the offset is 4*(i-2.5), so -10 to 10; the 7-character line runs -12 to 12.
            Assert.Equal(new float[] { -10, -6, -2, 2, 6, 10, -12, -8, -4, 0, 4, 8, 12 }, offsets.Select(o => (float)System.Math.Round(o, 3)));
        }

        [Fact]
        public void InputListenersFollowThePointerAndCountAHold()
        {
            LoadExample();
            // The listener logs the StreamingAssets path under dataPath when it starts.
            Assert.True(Logged(Application.dataPath + "/StreamingAssets/"));
            LOOK_InputListener listener = Get<LOOK_InputListener>("/InputListeners");
            Engine.PointerDown(Obj("/MainUI/NineCellAdaptCanvas/MainPager/MainPage/Row3"), new Vector2(100, 200));
            Frames(1);
            Assert.Equal(new Vector2(100, 200), listener.currentPos);
            Frames(5);
            // isHold is private, so it is read by reflection: still false 6 frames after the
            // press, true after 8.
            Assert.False((bool)typeof(LOOK_InputListener).GetField("isHold", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(listener));
            Frames(2);
            Assert.True((bool)typeof(LOOK_InputListener).GetField("isHold", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(listener));
            Engine.PointerUp();
            Frames(1);
            NoErrors();
        }

        [Fact]
        public void EscapeTwiceWithinTwoSecondsQuits()
        {
            LoadExample();
            // Presses 2.1 s apart do not quit, but the second press opens a new window, and a
            // third press 1.5 s later quits.
            Run("key Escape", "wait 2.1", "key Escape");
            Assert.False(Engine.quitRequested);
            Run("wait 1.5", "key Escape");
            Assert.True(Engine.quitRequested);
        }

        [Fact]
        public void ShaderMounterRebindsShadersByNameAndSwitchesOn()
        {
            LoadExample();
            ShaderMounter mounter = ShaderMounter.Instance;
            GameObject pet = Obj("/Pet");
            // Rebinds the mesh renderer to the first custom shader and disables it, leaving the
            // skinned renderer's shader other than Standard.
            mounter.SetMeshRenderer(pet, false);
            Assert.Same(mounter.CustomShaders[0], Get<MeshRenderer>("/Pet/Body").materials[0].shader);
            Assert.False(Get<MeshRenderer>("/Pet/Body").enabled);
            Assert.NotSame(Shader.Find("Standard"), Get<SkinnedMeshRenderer>("/Pet/Skin").materials[0].shader);
            pet.SetActive(false);
            // With true, the inactive pet is re-activated, each renderer gets its shader by name
            // (Standard for the skin, the second custom shader for the particles), and the
            // renderers are enabled.
            mounter.SetRenderer(pet, true);
            Assert.True(pet.activeSelf);
            Assert.Same(Shader.Find("Standard"), Get<SkinnedMeshRenderer>("/Pet/Skin").materials[0].shader);
            Assert.Same(mounter.CustomShaders[1], Get<ParticleSystemRenderer>("/Pet/Sparks").materials[0].shader);
            Assert.True(Get<ParticleSystemRenderer>("/Pet/Sparks").enabled);
        }

        [Fact]
        public void TagsAndLayersReachDirectChildrenAndRefuseUnknownLayers()
        {
            LoadExample();
            GameObject target = Obj("/TagTarget");
            Func_Tag_Layer.AddTag(target, "Player");
            Func_Tag_Layer.AddLayer(target, "Water");
            // The tag reaches the target and its direct children only; the grandchild is left out.
            Assert.Equal(new[] { "TagTarget", "Child_1", "Child_2" }, Func_Tag_Layer.getObjsFromTagName("Player").Select(g => g.name));
            Assert.Equal(4, Obj("/TagTarget/Child_2").layer);
            // Water is Unity's built-in layer 4; the direct child gets it, and the grandchild
            // keeps layer 0.
            Assert.Equal(0, Obj("/TagTarget/Child_1/Grandchild").layer);
            // An unknown layer name makes AddLayer throw a plain Exception with the message
            // checked below.
            System.Exception e = Assert.Throws<System.Exception>(() => Func_Tag_Layer.AddLayer(target, "Nope", false));
            Assert.StartsWith("指定的Layer不存在~___", e.Message);
        }
    }

    /// <summary>The rules under the example's numbers, gradient, pools and spacing.</summary>
    public class ExampleRuleTests : TestBase
    {
        [Fact]
        public void NumbersWithMoreDigitsThanImagesFail()
        {
            Load("Example");
            // Nine digits are more than the available digit images, so the update throws and the
            // test engine logs an InvalidOperationException.
            Get<CNums>("/MainUI/CNums").ChangedNum(123456789);
            Seconds(1);
            Assert.True(Logged("Exception: InvalidOperationException"));
        }

        [Fact]
        public void GradientRunsFromStartToEndAlongItsDirection()
        {
            GameObject go = new GameObject("G");
            // A 10 by 20 rect with the default centre pivot puts its left and right edges at x -5
            // and x 5.
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(10, 20);
            Image image = go.AddComponent<Image>();
            C_Gradient gradient = go.AddComponent<C_Gradient>();
            gradient.SetBaseInfo(new Color(1, 0, 0), new Color(0, 0, 1), GradientDir.Horizontal);
            Frames(1);
            Assert.Equal(new Color32(255, 0, 0, 255), image.vertices.First(v => v.position.x == -5).color);
            Assert.Equal(new Color32(0, 0, 255, 255), image.vertices.First(v => v.position.x == 5).color);
        }

        [Fact]
        public void PoolLimitReusesTheOldestAndCullsAboveItsCount()
        {
            GameObject prefab = new GameObject("Box");
            SpawnPool pool = PoolManager.Pools.Create("Boxes");
            // One despawned box may stay; above that, one is culled per pass, each pass after the
            // one-second delay.
            PrefabPool boxes = new PrefabPool(prefab.transform) { preloadAmount = 0, cullDespawned = true, cullAbove = 1, cullDelay = 1, cullMaxPerPass = 1 };
            pool.CreatePrefabPool(boxes);
            Transform[] spawned = Enumerable.Range(0, 4).Select(i => pool.Spawn("Box")).ToArray();
            foreach (Transform t in spawned) pool.Despawn(t);
            Frames(2);
            // Four boxes are despawned; none are culled within the first frames, one goes after 1
            // s, and one per pass after that until only one remains at 3.1 s.
            Assert.Equal(4, boxes.despawned.Count);
            Seconds(1);
            Assert.Equal(3, boxes.despawned.Count);
            Seconds(2.1f);
            Assert.Single(boxes.despawned);
            Assert.Equal(1, pool.transform.childCount);

            // This pool has an instance limit but no reuse, so unlike the pet pool a third spawn
            // returns null instead of an instance.
            PrefabPool limited = new PrefabPool(new GameObject("Ball").transform) { preloadAmount = 0, limitInstances = true, limitAmount = 2 };
            pool.CreatePrefabPool(limited);
            pool.Spawn("Ball");
            pool.Spawn("Ball");
            Assert.Null(pool.Spawn("Ball"));
        }
    }
}
