/*
 * Colours a UI graphic's vertices from StartColor to EndColor along x or y. The UI system calls
 * ModifyMesh whenever it rebuilds the mesh. SetBaseInfo marks the vertices dirty so that a new
 * pair of colours or a new direction is redrawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 渐变方向：水平从左到右，竖直从下到上
/// </summary>
public enum GradientDir
{
    Horizontal,
    Vertical
}

/// <summary>
/// 网格渐变：图片的顶点颜色沿方向从起始色过渡到结束色
/// </summary>
public class C_Gradient : BaseMeshEffect
{
    public Color StartColor = Color.white;
    public Color EndColor = Color.white;
    public GradientDir gradientDir;

    public void SetBaseInfo(Color startColor, Color endColor, GradientDir dir)
    {
        StartColor = startColor;
        EndColor = endColor;
        gradientDir = dir;
        if (graphic != null)
        {
            graphic.SetVerticesDirty();
        }
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }
        List<UIVertex> verList = new List<UIVertex>();
        vh.GetUIVertexStream(verList);
        if (verList.Count == 0)
        {
            return;
        }
        // The first pass finds the span of the chosen axis over all vertices, so the gradient
        // always covers exactly the mesh's extent.
        float min = float.MaxValue;
        float max = float.MinValue;
        for (int i = 0; i < verList.Count; i++)
        {
            float pos = gradientDir == GradientDir.Horizontal ? verList[i].position.x : verList[i].position.y;
            min = Mathf.Min(min, pos);
            max = Mathf.Max(max, pos);
        }
        for (int i = 0; i < verList.Count; i++)
        {
            UIVertex uiVertex = verList[i];
            float pos = gradientDir == GradientDir.Horizontal ? uiVertex.position.x : uiVertex.position.y;
            // Example: for a vertical span from -50 to 50, a vertex at y=0 gets t=0.5, halfway
            // between the colours. A flat mesh, where max equals min, gets StartColor everywhere
            // instead of dividing by zero.
            uiVertex.color = Color.Lerp(StartColor, EndColor, max > min ? (pos - min) / (max - min) : 0);
            verList[i] = uiVertex;
        }
        // GetUIVertexStream gave a triangle list, so the mesh is rebuilt from it with
        // AddUIVertexTriangleStream rather than from quads.
        vh.Clear();
        vh.AddUIVertexTriangleStream(verList);
    }
}
