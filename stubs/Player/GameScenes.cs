// The player's builders of the game's scenes (Loading, Home, LV_1 ... LV_32) and of the prefab
// Prefabs/BtnGroup, with the shared ShowTip, AudioControl and ColorsHandler objects. Each tree holds
// the paths, child orders, tags and components that the scripts look up; what the editor would set
// on them is set here.
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// Engine.RegisterScene and RegisterPrefab only store these builders, and Engine runs one when
    /// its scene loads or when the prefab is first asked for, so Register has to run before either;
    /// every scene here is built in code, where the game loads one made in the editor. Home and
    /// each level share GameCanvas. A level's shape comes from n alone: for LV_5 there are 3 + 5/4
    /// = 4 columns at x 600, 1100, 1600 and 2100, column 0 has gap ((35 + 0) % 5 - 2) * 60 = -120,
    /// and the finish stands at 600 + 4 * 500 = 2600.
    /// </summary>
    public static class GameScenes
    {
        public static void Register()
        {
            Engine.RegisterScene("Loading", Loading);
            Engine.RegisterScene("Home", Home);
            for (int n = 1; n <= 32; n++)
            {
                int level = n;
                Engine.RegisterScene("LV_" + level, () => Level(level));
            }
            Engine.RegisterPrefab("Prefabs/BtnGroup", BtnGroup);
        }

        /// <summary>ShowTip's tree, found by child index: Canvas/Root/{0 debug, 1 waiting, 2 panels, 3 tip, 4 delayed tip, 5 loading}.</summary>
        public static ShowTip ShowTip()
        {
            GameObject root = Canvas("ShowTip");
            Transform holder = UI("Root", UI("Canvas", root.transform, 0, 0, 1080, 1920).transform, 0, 0, 1080, 1920).transform;
            GameObject debug = UI("Debug", holder, 0, 0, 1000, 1800).Inactive();
            UI("Content", UI("Viewport", UI("Scroll", debug.transform).transform).transform);
            Transform box = UI("Waiting", holder).Inactive().transform;
            box = UI("Box", box).transform;
            Image("Wheel", box);
            Text("Text", box);
            Transform panels = UI("Panels", holder).transform;
            foreach (string name in new[] { "MaskBlock_Text", "MaskBlock_Result" })
            {
                Transform panel = UI("Panel", UI(name, panels, 0, 0, 1080, 1920).Inactive().transform, 0, 0, 800, 500).transform;
                Text("Title", panel, "", 0, 200);
                Text("Content", panel);
                Text("Text", Button(name == "MaskBlock_Text" ? "BtnKnow" : "BtnCancel", panel, -150, -180).transform);
                if (name == "MaskBlock_Result") Text("Text", Button("BtnApply", panel, 150, -180).transform);
            }
            Text("Tip", UI("TipBox", holder, 0, 300, 800, 400).transform, "", 0, 0, 800, 400).color = new Color(1, 1, 1, 0);
            Text("Text", Image("DelayTip", holder, 0, -300, 800, 100).gameObject.Inactive().transform);
            Image loading = Image("LoadingBG", holder, 0, 0, 1080, 1920);
            loading.gameObject.SetActive(false);
            Text("Tip", UI("TipBG", loading.transform, 0, -500).transform);
            Image("Bar", UI("BarBG", loading.transform, 0, -700, 800, 40).transform, 0, 0, 800, 40).fillAmount = 0;
            return root.Add<ShowTip>();
        }

        /// <summary>Six sources by child order: 0 background, 1 click, 2 other, 3 victory, 4 defeat, 5 test; blank clips.</summary>
        public static void AudioControl()
        {
            GameObject go = Node("AudioControl");
            foreach (string name in new[] { "Bg", "Click", "Other", "Victory", "Defeated", "Test" })
                Node(name, go.transform).Add<AudioSource>().clip = new AudioClip(name);
            go.Add<AudioControl>();
        }

        public static void ColorsHandler()
        {
            Node("ColorsHandler").Add<ColorsHandler>().pathsColor = new[]
            {
                new Color(0.94f, 0.33f, 0.31f), new Color(0.98f, 0.75f, 0.18f), new Color(0.3f, 0.69f, 0.31f),
                new Color(0.13f, 0.59f, 0.95f), new Color(0.61f, 0.15f, 0.69f)
            };
        }

        /// <summary>What Home and the levels share: ColorsHandler, AudioControl, the camera and the canvas.</summary>
        static Transform GameCanvas()
        {
            ColorsHandler();
            AudioControl();
            MainCamera();
            return Canvas("Canvas").transform;
        }

        static void Loading()
        {
            MainCamera();
            GameObject pager = UI("LoadingPager", Canvas("Canvas").transform, 0, 0, 1080, 1920);
            Image("Loading_filled", UI("LoaingPage", pager.transform, 0, 0, 1080, 1920).transform, 0, -600, 800, 40).fillAmount = 0;
            pager.Add<LoadingPager>();
        }

        static void Home()
        {
            Transform canvas = GameCanvas();

            GameObject home = UI("HomePager", canvas, 0, 0, 1080, 1920);
            Transform page = UI("HomePage", home.transform, 0, 0, 1080, 1920).transform;
            page.gameObject.Add<CanvasGroup>();
            Button("Btn_Play", UI("Cell5", page).transform);
            Transform group = UI("BtnGroup", UI("Cell8", page, 0, -600).transform, 0, 0, 1000, 100).transform;
            Button("Btn_Rank", group, -360);
            TwoIconButton("Btn_VoiceGroup", group, -120);
            Button("Btn_Share", group, 120);
            Button("Btn_NoAds", group, 360);
            Transform shop = Image("Image_ShopBg", UI("ShopPanel", page, 0, 0, 1080, 1920).Inactive().transform, 0, 0, 800, 1000).transform;
            Button("Btn_ExitShop", shop, 350, 450, 80, 80);
            Button("Btn_UnLockNextLevel_Tap", shop, 0, 200);
            Button("Btn_UnLockAllLevel", shop, 0, 0);
            Button("Btn_RemoveAds", shop, 0, -200);
            home.Add<HomePager>().isInitOnAwake = true;

            GameObject select = UI("SelectLevelPager", canvas, 0, 0, 1080, 1920);
            GameObject selectPage = UI("SelectLevelPage", select.transform, 0, 0, 1080, 1920).Inactive();
            selectPage.Add<CanvasGroup>().alpha = 0;
            Button("Btn_Back2Home", UI("Cell1", selectPage.transform, 0, 800).transform);
            // The content holds both pages side by side; x > 0 shows the first one.
            Transform scroll = UI("ScrollView_Level", UI("Cell5", selectPage.transform).transform, 0, 0, 1080, 1200).transform;
            Transform content = UI("Content", UI("Viewport", scroll, 0, 0, 1080, 1200).transform, 540, 0, 2160, 1200).transform;
            UI("Image_1", content, -540, 0, 1080, 1200);
            UI("Image_2", content, 540, 0, 1080, 1200);
            ToggleGroup toggles = UI("SelectTips", UI("Cell8", selectPage.transform, 0, -800).transform).Add<ToggleGroup>();
            Toggle first = UI("Toggle_1", toggles.transform, -50, 0, 40, 40).Add<Toggle>();
            first.group = toggles;
            first.isOn = true;
            UI("Toggle_2", toggles.transform, 50, 0, 40, 40).Add<Toggle>().group = toggles;
            select.Add<SelectLevelPager>().isInitOnAwake = true;

            ShowTip();
            Node("VideoADController").Add<VideoADController>();
            Node("AndroidBtn_Back").Add<AndroidBtn_Back>();
        }

        /// <summary>A level button: child 0 the playable view, 1 the completed view (each with its number), 2 the lock.</summary>
        static GameObject BtnGroup()
        {
            GameObject root = UI("BtnGroup", null, 0, 0, 120, 120);
            root.Add<Image>();
            Text("Text", Image("NowPlay", root.transform).transform);
            Text("Text", Image("Complete", root.transform).gameObject.Inactive().transform);
            Image("Lock", root.transform).gameObject.SetActive(false);
            root.Add<LevelItem>();
            return root;
        }

        static Image Bar(string name, Transform parent, float x, float y, float h, string tag)
        {
            Image bar = Image(name, parent, x, y, 100, h);
            bar.gameObject.Add<BoxCollider2D>().size = new Vector2(100, h);
            bar.tag = tag;
            return bar;
        }

        static void ResultPanel(Transform page, string name, string prefix)
        {
            Transform panel = UI(name, page, 0, 0, 1080, 1920).Inactive().transform;
            foreach (string layout in new[] { "Image_Bg", "Image_RemoveADS" })
            {
                Transform bg = Image(layout, panel, 0, 0, 800, 800).transform;
                Button("Btn_" + prefix + "_Rank", bg, -250, -300);
                Button("Btn_" + prefix + "_NextLevel", bg, 0, -300);
                Button("Btn_" + prefix + "_Home", bg, 250, -300);
            }
            Image("Mask", panel, 0, 0, 1080, 1920);
        }

        /// <summary>Level n: 3 + n/4 columns of a top and a bottom bar (tagged Defeated) around a gap,
        /// some bars animated, then the finish (a Victory trigger) that the player reaches as the panel
        /// scrolls left.</summary>
        static void Level(int n)
        {
            Transform canvas = GameCanvas();

            GameObject pager = UI("LvPager", canvas, 0, 0, 1080, 1920);
            Transform page = UI("LvPage", pager.transform, 0, 0, 1080, 1920).transform;
            Transform cell2 = UI("Cell2", page, 0, 850, 1080, 120).transform;
            Text("Text_PlayedNumber", cell2, "", -300);
            Text("Text_NowLevel", cell2, "", 0);
            Button("Btn_Pause", cell2, 400, 0, 80, 80);
            Transform mask = UI("Mask_Bg", UI("Cell5", page, 0, 0, 1080, 1600).transform, 0, 0, 1080, 1600).transform;
            Transform panel = UI("MovePanel", mask, 0, 0, 1080, 1600).transform;
            Image("Start", panel, 0, 0, 20, 1600);
            int columns = 3 + n / 4;
            for (int j = 0; j < columns; j++)
            {
                float x = 600 + j * 500, gap = ((n * 7 + j * 13) % 5 - 2) * 60;
                Image top = Bar("Bar_" + j + "_Top", panel, x, gap + 500, 700, "Defeated");
                Image bottom = Bar("Bar_" + j + "_Bottom", panel, x, gap - 500, 700, "Defeated");
                switch ((n + j) % 5)
                {
                    case 1:
                        CubeAnim_1 bob = top.gameObject.Add<CubeAnim_1>();
                        bob.MoveDistance = 100;
                        bob.moveDirection = AllEnum.MoveDirection.up;
                        break;
                    case 2:
                        CubeAnim_Rotation spin = bottom.gameObject.Add<CubeAnim_Rotation>();
                        spin.Speed = 90;
                        spin.rota = AllEnum.RotateDirection.Zd;
                        break;
                    case 3:
                        CubeAnim_MoveRF swing = top.gameObject.Add<CubeAnim_MoveRF>();
                        swing.moveDir = AllEnum.MoveDirection.right;
                        swing.speed = 1;
                        break;
                }
            }
            Image finish = Bar("Finish", panel, 600 + columns * 500, 0, 1600, "Victory");
            finish.GetComponent<BoxCollider2D>().isTrigger = true;
            finish.gameObject.Add<Face2View>();
            Button("BeginGameBtn", page, 0, -300, 300, 120);
            Transform pause = Image("Image_Bg", UI("PausePanel", page, 0, 0, 1080, 1920).Inactive().transform, 0, 0, 800, 800).transform;
            TwoIconButton("Btn_Voice", pause, 0, 200);
            Button("Btn_Continue", pause, 0, 0);
            Button("Btn_Home", pause, 0, -200);
            ResultPanel(page, "VictoryPanel", "V");
            ResultPanel(page, "DefeatedPanel", "D");
            LvPager lvPager = pager.Add<LvPager>();
            lvPager.isInitOnAwake = true;
            lvPager.moveSpeed = 300;

            GameObject player = Image("Player", canvas, -100, 0, 60, 60).gameObject;
            player.Add<BoxCollider2D>().size = new Vector2(60, 60);
            player.Add<Rigidbody2D>().gravityScale = 0.5f;
            player.Add<Animation>();
            Transform pieces = UI("DeathPieces", player.transform).Inactive().transform;
            for (int i = 0; i < 4; i++) Image("Piece_" + i, pieces, i % 2 * 30 - 15, i / 2 * 30 - 15, 30, 30).gameObject.Add<Rigidbody2D>();
            UI("Tail", player.transform, -40).Add<TimedTrailRenderer>();
            player.Add<PlayerControl>();
            Image("PlayerClickPanel", canvas, 0, 0, 1080, 1920);

            ShowTip();
        }
    }
}
