// Stand-in for Unity's built-in components that the scripts use: 2D physics (Rigidbody2D,
// BoxCollider2D, simple box overlaps and push-out), 3D box triggers, renderers and materials (nothing
// is drawn), Camera, AudioSource and Animation (state only, no sound), CanvasGroup and
// RectTransformUtility.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each frame Physics2D.Step moves every active Rigidbody2D by its velocity, tests axis-aligned
    /// collider boxes pair by pair and sends only enter and exit messages, and Physics handles 3D
    /// trigger boxes only; no Stay message is ever sent, unlike Unity's physics.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;
        public float gravityScale = 1;

        /// <summary>A force over one fixed step: velocity changes by force / mass * 1/60.</summary>
        public void AddForce(Vector2 force) { velocity += force * (Engine.FrameTime / mass); }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size { get { return Vector2.zero; } }
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
        /// <summary>Axis-aligned, from the world position and scale; rotation is not counted.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(Size, transform.lossyScale);
                Vector3 c = transform.TransformPoint(offset);
                return new Bounds(new Vector3(c.x, c.y, 0), new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size { get { return size; } }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();

        /// <summary>Moves the bodies, pushes dynamic bodies out of solid boxes, and sends the enter and exit messages of overlaps.</summary>
        internal static void Step(float dt)
        {
            List<Rigidbody2D> bodies = Engine.SceneComponents().OfType<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy).ToList();
            foreach (Rigidbody2D rb in bodies)
            {
                if (!rb.isKinematic) rb.velocity += gravity * (rb.gravityScale * dt);
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            List<Collider2D> cols = Engine.SceneComponents().OfType<Collider2D>().Where(c => c.isActiveAndEnabled).ToList();
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb || a.destroyed || b.destroyed) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynamic = (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
                    if (!trigger && !dynamic) continue;
                    Tuple<Collider2D, Collider2D> key = Tuple.Create(a, b);
                    now.Add(key);
                    if (!trigger) PushOut(a, ra, b, rb);
                    if (contacts.Contains(key)) continue;
                    if (trigger)
                    {
                        Send(a, "OnTriggerEnter2D", b);
                        Send(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Send(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                        Send(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
            }
            // Only triggers get an exit message here; OnCollisionExit2D is never sent, unlike
            // Unity.
            foreach (Tuple<Collider2D, Collider2D> pair in contacts.Except(now).ToList())
            {
                Collider2D a = pair.Item1, b = pair.Item2;
                if (a.isActiveAndEnabled && b.isActiveAndEnabled && (a.isTrigger || b.isTrigger))
                {
                    Send(a, "OnTriggerExit2D", b);
                    Send(b, "OnTriggerExit2D", a);
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Send(Collider2D c, string message, object arg)
        {
            Engine.SendMessage(c.gameObject, message, arg);
            Rigidbody2D rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject) Engine.SendMessage(rb.gameObject, message, arg);
        }

        static void PushOut(Collider2D a, Rigidbody2D ra, Collider2D b, Rigidbody2D rb)
        {
            bool aMoves = ra != null && !ra.isKinematic, bMoves = rb != null && !rb.isKinematic;
            // Two dynamic bodies that overlap stay overlapped and only get OnCollisionEnter2D, and
            // mass plays no part; Unity's solver pushes both apart.
            if (aMoves == bMoves) return;
            Collider2D mover = aMoves ? a : b, wall = aMoves ? b : a;
            Rigidbody2D body = aMoves ? ra : rb;
            Bounds m = mover.bounds, w = wall.bounds;
            float ox = Math.Min(m.max.x, w.max.x) - Math.Max(m.min.x, w.min.x);
            float oy = Math.Min(m.max.y, w.max.y) - Math.Max(m.min.y, w.min.y);
            if (oy <= ox)
            {
                float sign = m.center.y >= w.center.y ? 1 : -1;
                body.transform.position += new Vector3(0, sign * oy, 0);
                if (body.velocity.y * sign < 0) body.velocity = new Vector2(body.velocity.x, 0);
            }
            else
            {
                float sign = m.center.x >= w.center.x ? 1 : -1;
                body.transform.position += new Vector3(sign * ox, 0, 0);
                if (body.velocity.x * sign < 0) body.velocity = new Vector2(0, body.velocity.y);
            }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds WorldBounds
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    /// <summary>3D: only trigger overlaps of boxes, sending OnTriggerEnter and OnTriggerExit.</summary>
    internal static class Physics
    {
        static readonly HashSet<Tuple<Collider, Collider>> inside = new HashSet<Tuple<Collider, Collider>>();

        internal static void Step()
        {
            // Two boxes meet here even when neither has a Rigidbody; Unity sends trigger messages
            // only when one of them has one.
            List<Collider> cols = Engine.SceneComponents().OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToList();
            foreach (Tuple<Collider, Collider> pair in inside.Where(p => p.Item1.destroyed || p.Item2.destroyed).ToList()) inside.Remove(pair);
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    bool overlap = a.WorldBounds.Intersects(b.WorldBounds);
                    if (overlap == inside.Contains(pair)) continue;
                    if (overlap) inside.Add(pair); else inside.Remove(pair);
                    string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                    Engine.SendMessage(a.gameObject, message, b);
                    Engine.SendMessage(b.gameObject, message, a);
                }
            }
        }
    }

    /// <summary>A shader asset by name; the host makes the project's own, Find knows the engine's built-in ones.</summary>
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> builtIn = new[] { "Standard", "Sprites/Default", "UI/Default", "Particles/Additive" }
            .ToDictionary(n => n, n => new Shader(n));
        public Shader(string name) { this.name = name; }
        /// <summary>The built-in shader of that name, or null.</summary>
        public static Shader Find(string name)
        {
            Shader s;
            return builtIn.TryGetValue(name, out s) ? s : null;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader.name; }
        public Material(Material source) { shader = source.shader; name = source.name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        [NonSerialized] Material[] instances;
        /// <summary>This renderer's own copies of its shared materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                // The copies keep the source's name; Unity names a renderer's material instances
                // with an " (Instance)" suffix.
                if (instances == null) instances = sharedMaterials.Select(m => new Material(m)).ToArray();
                return instances.ToArray();
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        [NonSerialized] internal List<Vector3> points = new List<Vector3>();
        public int positionCount { get { return points.Count; } }
        public void SetVertexCount(int count)
        {
            while (points.Count < count) points.Add(Vector3.zero);
            if (points.Count > count) points.RemoveRange(count, points.Count - count);
        }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    /// <summary>An orthographic camera: the screen's height spans twice orthographicSize world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return Engine.SceneComponents().OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.tag == "MainCamera"); }
        }

        float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

        internal Vector3 ScreenToWorld(Vector2 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, 0);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (w.x - c.x) / UnitsPerPixel, Screen.height / 2f + (w.y - c.y) / UnitsPerPixel, w.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>The screen point seen through cam (none: screen is world), on the plane of rect.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            Vector3 w = cam == null ? (Vector3)screenPoint : cam.ScreenToWorld(screenPoint);
            worldPoint = new Vector3(w.x, w.y, rect.position.z);
            // Always true, and only z is taken from rect, so its rotation is ignored; Unity
            // intersects the ray with the rect's plane and returns false when they do not meet.
            return true;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>A blank clip: nothing is played.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>The clips that PlayOneShot was asked to play.</summary>
        [NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();
        /// <summary>
        /// isPlaying stays true until Pause or Stop, since no clip ever ends; in Unity it turns
        /// false when a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
