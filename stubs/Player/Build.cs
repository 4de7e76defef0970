// Helpers of the player's scene builders: the editor's scenes and prefabs are not written, so the
// player builds each tree in code. UI lives on canvases scaled 0.01, so one canvas unit is one
// screen pixel under a camera of orthographic size 9.6 (1920 pixels high). Art is blank.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Build
    {
        /// <summary>A UI object: a RectTransform of size w x h at (x, y) in its parent.</summary>
        public static GameObject UI(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
        {
            GameObject go = new GameObject(name);
            RectTransform rt = go.AddComponent<RectTransform>();
            if (parent != null) rt.SetParent(parent, false);
            rt.localPosition = new Vector3(x, y, 0);
            rt.sizeDelta = new Vector2(w, h);
            return go;
        }

        /// <summary>A plain object at (x, y) in its parent.</summary>
        public static GameObject Node(string name, Transform parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

        public static GameObject Inactive(this GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        public static GameObject Tagged(this GameObject go, string tag)
        {
            go.tag = tag;
            return go;
        }

        /// <summary>A screen-sized canvas root, scaled to world units.</summary>
        public static GameObject Canvas(string name)
        {
            GameObject go = UI(name, null, 0, 0, Screen.width, Screen.height);
            go.transform.localScale = Vector3.one * 0.01f;
            return go;
        }

        public static Camera MainCamera(Transform parent = null)
        {
            GameObject go = Node("Main Camera", parent).Tagged("MainCamera");
            go.transform.position = new Vector3(0, 0, -10);
            Camera cam = go.Add<Camera>();
            cam.orthographicSize = Screen.height / 200f;
            return cam;
        }

        public static Image Image(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
        {
            return UI(name, parent, x, y, w, h).Add<Image>();
        }

        public static Text Text(string name, Transform parent, string text = "", float x = 0, float y = 0, float w = 300, float h = 60)
        {
            Text t = UI(name, parent, x, y, w, h).Add<Text>();
            t.text = text;
            t.fontSize = 30;
            return t;
        }

        public static Button Button(string name, Transform parent, float x = 0, float y = 0, float w = 200, float h = 80)
        {
            GameObject go = UI(name, parent, x, y, w, h);
            go.Add<Image>();
            return go.Add<Button>();
        }

        /// <summary>A button whose first child is its label.</summary>
        public static Button LabelButton(string name, Transform parent, string label, float x = 0, float y = 0)
        {
            Button b = Button(name, parent, x, y);
            Text("Text", b.transform, label);
            return b;
        }

        /// <summary>A button with two icon children: 0 on, 1 off.</summary>
        public static Button TwoIconButton(string name, Transform parent, float x = 0, float y = 0)
        {
            Button b = Button(name, parent, x, y);
            Image("On", b.transform);
            Image("Off", b.transform).gameObject.SetActive(false);
            return b;
        }

        public static Sprite Sprite(string name) { return Resources.Load<Sprite>(name); }
    }
}
