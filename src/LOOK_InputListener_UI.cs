/*
 * Checks for a new press, by the first touch or by any of the three mouse buttons, that does not
 * land on UI; -1 is passed as the mouse pointer id when there is no touch, and the branch body is
 * empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LOOK_InputListener_UI : MonoBehaviour
{
    void Update()
    {
        ///<summary>
        ///撇去UI点击
        ///</summary>
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began ||
            Input.GetMouseButtonDown(0) ||
            Input.GetMouseButtonDown(1) ||
            Input.GetMouseButtonDown(2)) && !EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1))
        {
        }
    }
}
