/*
 * A joystick that appears where the player presses: this object is the touch area, its first child
 * is the base, and the base's children are the handle and the rim marker. Pressing shows the base
 * and moves it under the pointer. Dragging moves the handle, clamped to the rim. Releasing hides
 * the base and zeroes the static direction and distance that other code polls.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FloatVirtualAxis : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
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
    Vector3 vecPointDown;
    void Start()
    {
        Out = transform.GetChild(0).GetComponent<RectTransform>();
        In = Out.transform.GetChild(0).GetComponent<RectTransform>();
        CheckBorder = Out.transform.GetChild(1).GetComponent<RectTransform>();
        if (UICamera == null)
        { throw new System.Exception("虚拟轴未绑定摄像机~~~"); }
        // The rim marker moves with the base, so this radius stays valid wherever a press places
        // the base.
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
            In.position = Out.position + (outWorldPosIN - Out.position).normalized * MaxDistance;
        }
        // This points from the base toward the handle, which is the drag direction; distance runs
        // from 0 to MaxDistance.
        direction = (In.position - Out.position).normalized;
        distance= Vector2.Distance(In.position, Out.position);
    }
    #endregion
    #region 抬起
    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        //抬起归位
        In.anchoredPosition = Vector2.zero;
        Out.gameObject.SetActive(false);
        In.localPosition = Vector3.zero;
        direction = Vector3.zero;
        distance = 0;
    }
    #endregion
    #region 摁下
    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        //相应显示
        Out.gameObject.SetActive(true);
        RectTransformUtility.ScreenPointToWorldPointInRectangle(Out, eventData.position, UICamera, out vecPointDown);
        Out.position = vecPointDown;
    }
    #endregion
}
