/*
 * Samples the pointer while a stroke is held and turns it into direction codes. Init finds the
 * line renderer and loads the saved gestures. Every second Update after OnPointerDown adds a point
 * to the line and to lstDrawPos3. It then turns the step from the previous point into a code from
 * 0 to 7, which OnPointerUp filters and matches.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 手势识别方法
/// 主要实现了鼠标拖动绘制手绘效果并且将手绘的数据转化为数字存储起来的功能
/// 
/// </summary>
public partial class DrawGesture
{
    /// <summary>
    /// 完成：
    /// 初始化函数赋初始值
    /// 设置像素精度
    /// 注意防止用户点击的时候画 加载个判断
    /// 采集序列缓存在列表lstDrawPos3中
    /// </summary>
    public override void Init()
    {
        lineRenderer = GetComponent<LineRenderer>();
        rect = GetComponent<RectTransform>();
        // This path is where SaveGesturesToINI writes, while loading goes through Resources.
        iniPath = Application.dataPath + @"/MyFrame/MyLibs/GestureRecognition/Resources/GESTURECOOLINI.ini";
        //从配置文件导入手势
        DicGestures = LoadGesturesFromINI();
    }

    private void Update()
    {
        if (isDrawing)
        {
            //按GetPointFrequency个update的间隔采集
            if (GetPointUpdateCounter++ % GetPointFrequency == 0)
            {
                drawCounter++;
                lineRenderer.SetVertexCount(drawCounter);  //设置线段上的点的数目
                // Positions are measured from the screen centre, which matches the line's local
                // space when it is centred on the screen.
                DrawPos = new Vector3(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2, Input.mousePosition.z);
                lineRenderer.SetPosition(drawCounter - 1, DrawPos); //设置当前点位置 
                lstDrawPos3.Add(DrawPos);
                if (drawCounter > 1)
                {
                    // drawCounter is the point count after the increment, so the new point is at
                    // drawCounter - 1 and the previous one at drawCounter - 2. This only holds
                    // because lstDrawPos3 is cleared after every stroke.
                    Direction = (DrawPos - lstDrawPos3[drawCounter - 2]).normalized;
                    if (Direction != Vector3.zero)
                    {
                        // A pointer that did not move gives a zero direction, which is skipped and
                        // adds no code.
                        lstGesture.Add(CalculateGesture8Part(GetAngelByTwoVector3(Direction)));
                    }
                }
            }
        }
    }
}
