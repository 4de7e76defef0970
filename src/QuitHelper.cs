/*
 * Quits only on a second Escape press within two seconds of the first; otherwise the armed state
 * lapses. Example: presses at 0 s and 1.5 s quit, but a second press at 2.1 s only arms it again.
 */
using UnityEngine;

public class QuitHelper : MonoBehaviour 
{
    //退出计时器
    private float trueQuitTime = 0;

    //是否为真正的退出
    public bool QuitTrue = false;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (QuitTrue)//真正退出应用程序
            {
                Application.Quit();
            }
            QuitTrue = true; //点击了退出按钮，并且QuitTrue为false
            trueQuitTime = 0;
        }
        if (QuitTrue)
        {
            trueQuitTime += Time.deltaTime;
            if (trueQuitTime > 2)//大于计时器允许的时间，重置退出状态
            {
                QuitTrue = false;
            }
        }
    }

}
