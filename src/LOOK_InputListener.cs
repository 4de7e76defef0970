/*
 * Tracks one pointer: the first touch when there are touches, otherwise the mouse. Its screen
 * position is stored in currentPos every frame, and the press is marked as a hold once it has
 * lasted 0.1 s.
 */
using UnityEngine;

public class LOOK_InputListener : MonoBehaviour
{

    public Vector2 currentPos;
    bool isDown;
    bool isHold;
    float holdTimer;
    float holdTimerMax = 0.1f;
    void Update()
    {
        //检测是否长按
        if (isDown)
        {
            // holdTimer resets only on release, so isHold stays true for the rest of the press; at
            // 60 fps it becomes true after about six frames.
            holdTimer += Time.deltaTime;
            if (holdTimer >= holdTimerMax)
            {
                isHold = true;
            }
            else
            {
                isHold = false;

            }
            if (isHold)
            {
                //处理长按，比如长按直接判断时候在UI上做一些ShowTip 
            }

        }


        ///<summary>
        ///手机端
        ///输入检测，返回的信息放到变量pos中
        ///</summary>
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            currentPos = touch.position;


            //Touch手指按下屏幕的一瞬间  
            if (touch.phase == TouchPhase.Began)
            {
                isDown = true;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                isDown = false;
                holdTimer = 0;

                //至此摁下动作可能是点击可能是长按可能是双击
                //手指略微移动将触发点击
            }
            // Returning here skips the mouse branch, so a touch takes priority over the mouse in
            // the same frame.
            return;
        }

        ///<summary>
        ///PC端
        ///输入检测，返回的信息放到变量pos中
        ///</summary>
        currentPos = Input.mousePosition;


        if (Input.GetMouseButtonDown(0))
        {
            isDown = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            //抬起
            isDown = false;
            holdTimer = 0;
        }
    }    
}
