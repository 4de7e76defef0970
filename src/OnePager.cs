/*
 * Sets up a page whose image follows the pointer while it is dragged. InitComponent looks up the
 * cell, two buttons and the image by path. BindingEvent attaches click listeners and pointer
 * handlers through C_EventTrigger. During a drag, the pointer's screen position is projected into
 * world space and assigned to the image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class OnePager : BasePager<OnePager>
{

    private GameObject _GameObject_Cell5;
    private const string _str_GameObject_Cell5 = "OnePage/Cell5";

    private Button _Button_BtnTop;
    private const string _str_Button_BtnTop = "OnePage/Cell5/BtnTop";
    private Button _Button_BtnBottom;
    private const string _str_Button_BtnBottom = "OnePage/Cell5/BtnBottom";

    private Image _Image_Img;
    private const string _str_Image_Img = "OnePage/Cell5/Img";

    public override int pagerID
    {
        get { return (int)PagerID.OnePagerID; }
    }

    public override void InitComponent()
    {
        _GameObject_Cell5 = transform.Find(_str_GameObject_Cell5).gameObject;

        _Button_BtnTop = transform.Find(_str_Button_BtnTop).GetComponent<Button>();
        _Button_BtnBottom = transform.Find(_str_Button_BtnBottom).GetComponent<Button>();
        _Image_Img = transform.Find(_str_Image_Img).GetComponent<Image>();
    }
    public override void BindingEvent() {
        _Button_BtnTop.onClick.AddListener(Button_BtnTop_onClick);
        _Button_BtnBottom.onClick.AddListener(Button_BtnBottom_onClick);

        C_EventTrigger.Add_PointEvent(_Image_Img.gameObject, C_TriggerType_Point.BeginDrag, delegate (PointerEventData data) {
        });
        C_EventTrigger.Add_PointEvent(_Image_Img.gameObject, C_TriggerType_Point.EndDrag, delegate (PointerEventData data) {
        });
        C_EventTrigger.Add_PointEvent(_Image_Img.gameObject, C_TriggerType_Point.Drag, delegate (PointerEventData data) {
            //转换当前帧在世界坐标中的位置
            Vector3 worldPos;
            // Projects the screen point onto the plane of PagerRectTransform as seen from
            // UICamera, so the image stays on the page's plane wherever the pointer goes. Setting
            // the world position rather than the local one keeps the image under the pointer
            // whatever its parent's scale.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(PagerRectTransform, data.position, UICamera, out worldPos);
            _Image_Img.transform.position = worldPos;
        });
    }

    void Button_BtnTop_onClick() {

    }
    void Button_BtnBottom_onClick() {

    }
}
