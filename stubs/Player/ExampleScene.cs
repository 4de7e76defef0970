// The player's builder of the library's example scene and of its prefabs LogInfo and
// Prefabs/Pet_Prefab/no0010/no0010_3. UI sits on the canvas MainUI, whose camera is the scene's
// main camera.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static class ExampleScene
    {
        public static void Register()
        {
            Engine.RegisterScene("Example", Example);
            Engine.RegisterPrefab("LogInfo", () => Text("Text", UI("LogInfo", null, 0, 0, 1000, 40).transform).transform.parent.gameObject);
            Engine.RegisterPrefab("Prefabs/Pet_Prefab/no0010/no0010_3", () => Node("no0010_3"));
        }

        static void Example()
        {
            Transform ui = Canvas("MainUI").transform;
            Camera cam = MainCamera(ui);
            UI("Row3", UI("MainPage", UI("MainPager", UI("NineCellAdaptCanvas", ui, 0, 0, 1080, 1920).transform).transform).transform, 0, 800, 1000, 100);

            GameObject one = UI("OnePager", ui, 0, 0, 1080, 1920);
            Transform cell5 = UI("Cell5", UI("OnePage", one.transform, 0, 0, 1080, 1920).transform, 0, 400, 600, 600).transform;
            Button("BtnTop", cell5, 0, 250);
            Button("BtnBottom", cell5, 0, -250);
            Image("Img", cell5, 0, 0, 200, 200);
            one.Add<OnePager>().isInitOnAwake = true;

            GameObject nums = UI("CNums", ui, 0, 700, 700, 100);
            Transform digits = UI("Nums", nums.transform, 0, 0, 700, 100).transform;
            for (int i = 0; i < 8; i++) Image("Num_" + i, digits, -315 + i * 90, 0, 80, 100).gameObject.Inactive().Add<C_Gradient>();
            CNums cNums = nums.Add<CNums>();
            cNums.isSetGradient = true;
            cNums.gradientDir = GradientDir.Vertical;
            cNums.StartColor = new Color(1, 0.9f, 0.2f);
            cNums.EndColor = new Color(1, 0.4f, 0);

            Transform fixedBase = Image("FixedAxis", ui, -300, -600, 300, 300).transform;
            Image("Knob", fixedBase, 0, 0, 100, 100).gameObject.Add<FixedVirtualAxis>().UICamera = cam;
            UI("Border", fixedBase, 150, 0, 10, 10);
            GameObject area = Image("FloatAxis", ui, 300, -600, 400, 400).gameObject;
            Transform outer = Image("Out", area.transform, 0, 0, 300, 300).gameObject.Inactive().transform;
            Image("In", outer, 0, 0, 100, 100);
            UI("Border", outer, 150, 0, 10, 10);
            area.Add<FloatVirtualAxis>().UICamera = cam;

            GameObject draw = Image("DrawGesture", ui, 0, 0, 1080, 800).gameObject;
            draw.Add<LineRenderer>();
            draw.Add<DrawGesture>();
            GameObject collect = UI("Cell5_CollectPanel", ui, 0, -300, 600, 400);
            Text("Title", collect.transform);
            Button("BtnSwitch", collect.transform, 0, 150);
            Transform panel = UI("PanelCollect", collect.transform).Inactive().transform;
            UI("InputName", panel, 0, 100, 300, 60).Add<InputField>();
            Button("BtnStart", panel, -200, -100);
            Button("BtnSave", panel, 0, -100);
            Button("BtnWrite", panel, 200, -100);
            collect.Add<Cell5_CollectPanel>();

            Text spaced = Text("LetterSpacing", ui, "Letter\nSpacing", 0, 500, 600, 120);
            spaced.alignment = TextAnchor.MiddleCenter;
            spaced.fontSize = 40;
            spaced.gameObject.Add<LetterSpacing>().spacing = 10;

            DialogControl(ui);
            Node("EventSystem").Add<EventSystem>();
            GameScenes.ShowTip();
            Loading();
            Node("LoadEngine").Add<LoadEngine>();
            Node("Sample_Cool").Add<Sample_Cool>();
            Node("LOOK_PoolManager").Add<LOOK_PoolManager>();
            GameObject listeners = Node("InputListeners");
            listeners.Add<LOOK_InputListener>();
            listeners.Add<LOOK_InputListener_UI>();
            listeners.Add<LOOK_StreamingAssetsPath>();
            Node("QuitHelper").Add<QuitHelper>();

            ShaderMounter mounter = Node("ShaderMounter").Add<ShaderMounter>();
            // Unity's Shader has no public constructor; shaders come from Shader.Find or from
            // assets. This stub makes a shader from its name alone, as Renderer below also does
            // for the pet's materials.
            mounter.CustomShaders = new[] { new Shader("Custom/Toon"), new Shader("Custom/Outline") };
            // The pet's materials come with copies of their shaders, as from an asset bundle.
            Transform pet = Node("Pet").transform;
            Renderer<MeshRenderer>("Body", pet, "Custom/Toon");
            Renderer<SkinnedMeshRenderer>("Skin", pet, "Standard");
            Renderer<ParticleSystemRenderer>("Sparks", pet, "Custom/Outline");

            Node("Func_Tag_Layer").Add<Func_Tag_Layer>();
            Transform target = Node("TagTarget").transform;
            Node("Grandchild", Node("Child_1", target).transform);
            Node("Child_2", target);

            NPC("NPC_Sentence", 0, true).Add<BoxCollider>().isTrigger = true;
            NPC("NPC_Word", 10, false);
            Node("Visitor").Add<BoxCollider>().size = Vector3.one * 0.5f;
        }

        static void Renderer<T>(string name, Transform parent, string shader) where T : Renderer
        {
            T r = Node(name, parent).Add<T>();
            r.enabled = false;
            r.sharedMaterials = new[] { new Material(new Shader(shader)) };
        }

        static GameObject NPC(string name, float x, bool useSentence)
        {
            GameObject npc = Node(name, null, x, 0);
            DialogAttach_Sample attach = npc.Add<DialogAttach_Sample>();
            attach.RoleName = "老王";
            attach.useSentence = useSentence;
            return npc;
        }

        static void DialogControl(Transform ui)
        {
            GameObject control = UI("DialogControl", ui, 0, 0, 1080, 1920);
            GameObject frame = Image("DialogFrame", control.transform, 0, -500, 1080, 600).gameObject.Inactive();
            Transform main = UI("panelMain", UI("Container", frame.transform, 0, 0, 1080, 600).transform, 0, 0, 1080, 600).transform;
            Transform txt = UI("panelTxt", main, 0, -100, 1000, 300).transform;
            Text("Content", txt, "", 0, 0, 900, 200);
            Button("Skip", txt, 400, 100, 120, 60);
            Transform yesNo = UI("YesNo", txt, 0, -120, 400, 80).Inactive().transform;
            Button("Yes", yesNo, -100);
            Button("No", yesNo, 100);
            UI("TeachHand", txt, 450, -120, 60, 60).SetActive(false);
            Transform photo = UI("panelPhoto", main, 0, 150, 1000, 200).transform;
            Text("name", UI("NameBg", Image("Img", UI("panelLeft", photo, -400).transform).transform).transform);
            Text("name", UI("NameBg", Image("Img", UI("panelRight", photo, 400).transform).transform).transform);
            Text("Text", Button("BtnExit", UI("panelMenu", main, 0, 250).transform).transform);
            Button("PanelButtonGoOn", main, 0, 0, 1080, 600);
            UI("TimerDrive_Word", control.transform).Add<DialogTimerDrive_Word>();
            UI("TimerDrive_Sentence", control.transform).Add<DialogTimerDrive_Sentence>();
            frame.Add<DialogFrame>();
            control.Add<DialogControl>();
        }

        /// <summary>The scene-loading screen: Main/{Scrollbar/NumValue, TipBG/Tip, BackGround/{LayerTop, LayerBottom}}; it survives the loads it makes.</summary>
        static void Loading()
        {
            GameObject root = Canvas("Loading");
            Transform main = UI("Main", root.transform, 0, 0, 1080, 1920).Inactive().transform;
            Text("NumValue", UI("Scrollbar", main, 0, -700, 800, 40).Add<Scrollbar>().transform);
            Text("Tip", UI("TipBG", main, 0, -800, 800, 80).transform);
            Transform background = UI("BackGround", main, 0, 0, 1080, 1920).transform;
            Image("LayerTop", background);
            Image("LayerBottom", background);
            Loading loading = root.Add<Loading>();
            loading.SpritsPool = new List<Sprite> { Sprite("nums/1"), Sprite("nums/2"), Sprite("nums/3") };
            loading.PlayAnimation = true;
            loading.isSetDontDestoryOnLoad = true;
        }
    }
}
