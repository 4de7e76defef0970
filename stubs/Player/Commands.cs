// The player's typed commands (DESIGN.md): frames, wait, click, drag, key, type, move, call, show,
// scene, quit. A PATH names an object from the scene's root ("/Canvas/HomePager/HomePage"); a part
// "#N" takes the N-th child.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Commands
    {
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        /// <summary>Runs one command line; false when the player should stop.</summary>
        public static bool Run(string line)
        {
            string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return true;
            try
            {
                switch (w[0])
                {
                    case "quit": return false;
                    case "frames": Frames(int.Parse(w[1])); break;
                    // Converts seconds to frames at a fixed 60 a second, so "wait 0.5" runs 30
                    // frames; in Unity the number of frames in a second varies with the frame
                    // rate.
                    case "wait": Frames((int)Math.Round(float.Parse(w[1], inv) * 60)); break;
                    case "click": Click(Find(w[1])); break;
                    case "drag": Drag(Find(w[1]), w.Skip(2).Select(v => float.Parse(v, inv)).ToArray()); break;
                    case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                    case "type":
                        GameObject field = Find(w[1]);
                        Click(field);
                        field.GetComponent<InputField>().text = string.Join(" ", w.Skip(2));
                        break;
                    case "move":
                        Transform t = Find(w[1]).transform;
                        t.position = new Vector3(float.Parse(w[2], inv), float.Parse(w[3], inv), w.Length > 4 ? float.Parse(w[4], inv) : t.position.z);
                        break;
                    case "call": Call(Find(w[1]), w[2], w[3], w.Skip(4).ToArray()); break;
                    case "show": Show(w.Length > 1 ? Find(w[1]) : null); break;
                    case "scene": Console.WriteLine(Engine.sceneName); break;
                    default: Console.WriteLine("Unknown command: " + w[0]); break;
                }
            }
            catch (Exception e) when (!(e is TargetInvocationException))
            {
                Console.WriteLine("Cannot run '" + line.Trim() + "': " + e.Message);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return !Engine.quitRequested;
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !Engine.quitRequested; i++) Engine.RunFrame();
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            Transform t = Engine.Roots().Select(r => r.transform).FirstOrDefault(r => r.name == parts[0]);
            foreach (string part in parts.Skip(1))
            {
                if (t == null) break;
                t = part.StartsWith("#") ? t.GetChild(int.Parse(part.Substring(1))) : t.Find(part);
            }
            if (t == null) throw new ArgumentException("no object at " + path);
            return t.gameObject;
        }

        public static Vector2 ScreenPoint(GameObject go)
        {
            Camera cam = Camera.main;
            return cam == null ? (Vector2)go.transform.position : (Vector2)cam.WorldToScreenPoint(go.transform.position);
        }

        public static void Click(GameObject go)
        {
            Engine.PointerDown(go, ScreenPoint(go));
            Frames(1);
            Engine.PointerUp();
            Frames(1);
        }

        /// <summary>Presses at the first point, moves through the others ten frames a leg, releases.</summary>
        public static void Drag(GameObject go, float[] xy)
        {
            Vector2 from = new Vector2(xy[0], xy[1]);
            Engine.PointerDown(go, from);
            Frames(1);
            for (int i = 2; i + 1 < xy.Length; i += 2)
            {
                Vector2 to = new Vector2(xy[i], xy[i + 1]);
                for (int k = 1; k <= 10; k++)
                {
                    Engine.PointerMove(from + (to - from) * (k / 10f));
                    Frames(1);
                }
                from = to;
            }
            Engine.PointerUp();
            Frames(1);
        }

        public static void Key(KeyCode key)
        {
            Engine.Key(key, true);
            Frames(1);
            Engine.Key(key, false);
            Frames(1);
        }

        /// <summary>Calls a public method of a component, the words converted to its parameters; prints what it returns.</summary>
        public static void Call(GameObject go, string component, string method, string[] args)
        {
            Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == component);
            if (c == null) throw new ArgumentException(go.name + " has no " + component);
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(m => m.Name == method))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (args.Length > ps.Length || ps.Skip(args.Length).Any(p => !p.IsOptional)) continue;
                object[] values = new object[ps.Length];
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++)
                    values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType, ref ok) : ps[i].DefaultValue;
                if (!ok) continue;
                object result = m.Invoke(m.IsStatic ? null : c, values);
                if (m.ReturnType != typeof(void)) Console.WriteLine("=> " + Describe(result));
                return;
            }
            throw new ArgumentException("no " + component + "." + method + " for these words");
        }

        static object Convert(string word, Type type, ref bool ok)
        {
            try
            {
                if (type == typeof(string)) return word;
                if (type == typeof(GameObject)) return Find(word);
                if (typeof(Component).IsAssignableFrom(type)) return Find(word).GetComponent(type);
                if (type.IsEnum) return Enum.Parse(type, word);
                if (type.IsPrimitive) return System.Convert.ChangeType(word, type, inv);
            }
            catch (Exception) { }
            ok = false;
            return null;
        }

        static string Describe(object o)
        {
            if (o == null || o is UnityEngine.Object || o is string || o.GetType().IsPrimitive) return o == null ? "null" : o.ToString();
            if (o is System.Collections.IEnumerable) return "[" + string.Join(", ", ((System.Collections.IEnumerable)o).Cast<object>().Select(Describe)) + "]";
            return "{" + string.Join(", ", o.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(o))) + "}";
        }

        /// <summary>Prints the active objects under go (all when null), one a line, with what each shows.</summary>
        public static void Show(GameObject go)
        {
            foreach (GameObject root in go == null ? Engine.Roots() : new[] { go })
                Show(root.transform, 0);
        }

        static void Show(Transform t, int depth)
        {
            if (!t.gameObject.activeInHierarchy) return;
            Console.WriteLine(new string(' ', depth * 2) + t.name + Shows(t.gameObject));
            foreach (Transform child in t) Show(child, depth + 1);
        }

        public static string Shows(GameObject go)
        {
            string s = "";
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text) s += " text=\"" + ((Text)c).text.Replace("\n", "\\n") + "\"" + (((Text)c).color.a < 1 ? " alpha=" + F(((Text)c).color.a) : "");
                if (c is Image)
                {
                    Image i = (Image)c;
                    if (!i.enabled) s += " hidden";
                    if (i.sprite != null) s += " sprite=" + i.sprite.name;
                    if (i.fillAmount < 1) s += " fill=" + F(i.fillAmount);
                    if (i.color != Color.white) s += " color=" + i.color;
                }
                if (c is Graphic && ((Graphic)c).vertices.Select(v => (Color)v.color).Distinct().Count() > 1)
                    s += " vertex colours=" + (Color)((Graphic)c).vertices.First().color + ".." + (Color)((Graphic)c).vertices.Skip(2).First().color;
                if (c is SpriteRenderer && ((SpriteRenderer)c).color != Color.white) s += " color=" + ((SpriteRenderer)c).color;
                if (c is Toggle) s += ((Toggle)c).isOn ? " on" : " off";
                if (c is CanvasGroup) s += " alpha=" + F(((CanvasGroup)c).alpha);
                if (c is AudioSource && ((AudioSource)c).isPlaying) s += " playing";
                if (c is Animation && ((Animation)c).isPlaying) s += " animating";
                if (c is InputField) s += " input=\"" + ((InputField)c).text + "\"";
                if (c is LineRenderer) s += " points=" + ((LineRenderer)c).positionCount;
                else if (c is Renderer && !(c is SpriteRenderer)) s += (((Renderer)c).enabled ? " renderer on" : " renderer off") + " shaders=" + string.Join(",", ((Renderer)c).materials.Select(m => m.shader == null ? "none" : m.shader.name));
                if (c is Scrollbar) s += " size=" + F(((Scrollbar)c).size);
            }
            if (go.GetComponent<Rigidbody2D>() != null || go.GetComponent<Collider2D>() != null || go.GetComponent<Collider>() != null)
                s += " pos=(" + F(go.transform.position.x) + ", " + F(go.transform.position.y) + ")";
            else if (go.GetComponent<Graphic>() != null || go.GetComponent<Selectable>() != null)
            {
                Vector2 at = ScreenPoint(go);
                s += " at=(" + F(at.x) + ", " + F(at.y) + ")";
            }
            // Unity's Quaternion has no zAngle member. This line reads a member of this stub's
            // Quaternion, where Unity code would read transform.localEulerAngles.z.
            if (Math.Abs(go.transform.localRotation.zAngle) > 0.5f) s += " angle=" + F(go.transform.localRotation.zAngle);
            if (go.tag != "Untagged") s += " tag=" + go.tag;
            if (go.layer != 0) s += " layer=" + go.layer;
            return s;
        }

        static string F(float f) { return f.ToString("0.##", inv); }
    }
}
