// Stand-in for Unity's UI: UnityEngine.Events (UnityEvent), UnityEngine.EventSystems (the pointer
// events, sent from the object under the pointer up to the nearest handler) and UnityEngine.UI
// (Graphic with a plain mesh: one quad of six vertices a character for Text, one for Image, rebuilt
// when marked dirty and run through the object's mesh effects; Button, Toggle with its group,
// InputField, Scrollbar). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToList()) a();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 delta { get; set; }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    /// <summary>Sends the host's pointer to the object it names: a press goes to the nearest
    /// handler from that object up, release to the pressed one, and a click to it when the pointer
    /// did not move; moves go to the nearest drag handler.</summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }
        static GameObject over, pressed, dragged;
        static bool dragging, moved;
        static PointerEventData data = new PointerEventData();

        void OnEnable() { current = this; }

        /// <summary>True while the pointer is on a UI object.</summary>
        public bool IsPointerOverGameObject(int pointerId) { return over != null && over.transform is RectTransform; }

        static GameObject HandlerOf<T>(GameObject go) where T : IEventSystemHandler
        {
            for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
                if (t.gameObject.components.OfType<T>().Any(c => Usable(c))) return t.gameObject;
            return null;
        }

        static bool Usable(object c) { return !(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled; }

        static void Execute<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
        {
            if (go == null) return;
            foreach (T h in go.components.OfType<T>().Where(c => Usable(c)).ToList())
            {
                try { call(h); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void Reset()
        {
            over = pressed = dragged = null;
            UnityEngine.UI.InputField.focused = null;
            dragging = moved = false;
        }

        internal static void Press(GameObject target, Vector2 position)
        {
            Input.position = position;
            Input.buttonDown = true;
            over = target;
            data = new PointerEventData { position = position, pressPosition = position };
            UnityEngine.UI.InputField.focused = null;
            pressed = HandlerOf<IPointerDownHandler>(target);
            Execute<IPointerDownHandler>(pressed, h => h.OnPointerDown(data));
            if (pressed == null) pressed = HandlerOf<IPointerClickHandler>(target);
            dragged = HandlerOf<IDragHandler>(target);
            dragging = moved = false;
        }

        internal static void Move(Vector2 position)
        {
            data.delta = position - data.position;
            data.position = position;
            Input.position = position;
            moved = true;
            if (dragged == null) return;
            if (!dragging)
            {
                dragging = true;
                Execute<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data));
            }
            Execute<IDragHandler>(dragged, h => h.OnDrag(data));
        }

        internal static void Release()
        {
            Input.buttonUp = true;
            Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
            if (!moved && pressed != null && pressed == HandlerOf<IPointerClickHandler>(over))
                Execute<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
            if (dragging) Execute<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
            pressed = dragged = null;
            dragging = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        internal List<UIVertex> stream = new List<UIVertex>();
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(this.stream); }
        public void Clear() { stream.Clear(); }
        /// <summary>The given triangles are added to the mesh.</summary>
        public void AddUIVertexTriangleStream(List<UIVertex> verts) { stream.AddRange(verts); }
    }

    public interface IMeshModifier { void ModifyMesh(VertexHelper vh); }

    public abstract class Graphic : UIBehaviour
    {
        [NonSerialized] internal List<UIVertex> mesh = new List<UIVertex>();
        Color m_Color = Color.white;
        /// <summary>
        /// Every set marks the mesh dirty, even to the same colour, whereas Unity's Graphic marks
        /// it only when the colour changes.
        /// </summary>
        public Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }

        /// <summary>The mesh as last built (the stand-in draws nothing).</summary>
        public IList<UIVertex> vertices { get { return mesh.AsReadOnly(); } }

        public void SetVerticesDirty() { if (!gameObject.isAsset) Engine.dirtyGraphics.Add(this); }

        void OnEnable() { SetVerticesDirty(); }

        internal void Rebuild()
        {
            if (destroyed) return;
            VertexHelper vh = new VertexHelper();
            Populate(vh.stream);
            foreach (IMeshModifier m in GetComponents<IMeshModifier>())
                if (((Behaviour)m).isActiveAndEnabled) m.ModifyMesh(vh);
            mesh = vh.stream;
        }

        internal abstract void Populate(List<UIVertex> stream);

        protected void AddQuad(List<UIVertex> stream, float x0, float y0, float x1, float y1)
        {
            Vector3[] corner = { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
            foreach (int i in new[] { 0, 1, 2, 2, 3, 0 }) stream.Add(new UIVertex { position = corner[i], color = color });
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float m_FillAmount = 1;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        /// <summary>
        /// The sprite and fillAmount never shape the mesh here, so it is always the full rect,
        /// whereas Unity's Image cuts a Filled image by fillAmount.
        /// </summary>
        internal override void Populate(List<UIVertex> stream)
        {
            Rect r = ((RectTransform)transform).rect;
            AddQuad(stream, r.xMin, r.yMin, r.xMax, r.yMax);
        }
    }

    /// <summary>Each character is fontSize/2 wide and each line fontSize high.</summary>
    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public int fontSize = 14;
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public string text { get { return m_Text; } set { m_Text = value ?? ""; SetVerticesDirty(); } }

        internal override void Populate(List<UIVertex> stream)
        {
            Rect r = ((RectTransform)transform).rect;
            float w = fontSize / 2f, factor = (int)alignment % 3 / 2f;
            string[] lines = m_Text.Split('\n');
            for (int j = 0; j < lines.Length; j++)
            {
                // Only the horizontal part of the anchor is used, so Middle and Lower anchors
                // still start the first line at the top and lines never wrap, whereas Unity moves
                // them down and wraps by default.
                float x = r.xMin + (r.width - lines[j].Length * w) * factor, y = r.yMax - (j + 1) * fontSize;
                for (int i = 0; i < lines[j].Length; i++) AddQuad(stream, x + i * w, y, x + (i + 1) * w, y + fontSize);
            }
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable = true;
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) onClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        bool m_IsOn;
        ToggleGroup m_Group;
        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.toggles.Remove(this);
                m_Group = value;
                if (value != null) value.toggles.Add(this);
            }
        }
        /// <summary>Turning one on turns the others of its group off.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                m_IsOn = value;
                if (value && m_Group != null)
                    foreach (Toggle t in m_Group.toggles.Where(t => t != this)) t.m_IsOn = false;
            }
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicking a toggle that is on turns it off even inside a group, whereas Unity's group
            // keeps one on unless allowSwitchOff is set.
            if (IsActive() && interactable) isOn = !isOn;
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
        /// <summary>The field that a press selected last; a press anywhere else takes it away.</summary>
        internal static InputField focused;
        public bool isFocused { get { return focused == this; } }
        public override void OnPointerDown(PointerEventData eventData) { focused = this; }
    }

    public class Scrollbar : Selectable
    {
        float m_Size = 0.2f;
        public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }
    }
}
