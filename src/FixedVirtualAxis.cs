/*
 * A joystick with a fixed base: the handle is this object, the base is its parent, and the
 * parent's second child marks the rim. Dragging moves the handle, clamped inside the rim, and
 * publishes direction and distance in static fields that other code can poll. Releasing recenters
 * the handle and zeroes both values.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedVirtualAxis : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public static Vector3 direction = Vector3.zero;
    public static float distance = 0;

    private RectTransform Out;
    private RectTransform In;
    private RectTransform CheckBorder;
    private float MaxDistance;
    private float Mouse_Axis_Dis;
    public Camera UICamera;
    Vector3 outWorldPosIN;
    void Start()
    {
        Out = transform.parent.GetComponent<RectTransform>();
        In = GetComponent<RectTransform>();
        CheckBorder = transform.parent.GetChild(1).GetComponent<RectTransform>();
        if (UICamera == null)
        { throw new System.Exception("虚拟轴未绑定摄像机~~~"); }
        // The stick radius in world units, measured once at Start.
        MaxDistance = Vector3.Distance(Out.position, CheckBorder.position);

    }
    #region 拖拽
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        RectTransformUtility.ScreenPointToWorldPointInRectangle(In, eventData.position, UICamera, out outWorldPosIN);
        Mouse_Axis_Dis = Vector2.Distance(Out.position, outWorldPosIN);
        if (Mouse_Axis_Dis <= MaxDistance)
        {
            In.position = outWorldPosIN;
        }
        else
        {
            // Outside the rim, the handle sits on the rim along the drag line; with radius 100 and
            // the pointer 150 to the right, the handle goes 100 to the right.
            In.position = Out.position + (outWorldPosIN - Out.position).normalized * MaxDistance;
        }
        // This points from the handle back to the base, which is the opposite of the drag
        // direction.
        direction = (Out.position - In.position).normalized;
        distance = Vector2.Distance(In.position, Out.position);
    }
    #endregion
    #region 摁下
    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
    }
    #endregion
    #region 抬起
    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        In.localPosition = Vector3.zero;
        direction = Vector3.zero;
        distance = 0;
    }
    #endregion
}
