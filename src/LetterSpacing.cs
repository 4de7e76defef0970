/*
 * Widens or narrows the gaps between characters of a UI Text by shifting each character's quad in
 * the mesh Unity builds. Setting spacing marks the vertices dirty, so Unity rebuilds the mesh and
 * calls ModifyMesh. There each character's offset grows along its line and is then shifted back to
 * suit the Text's horizontal alignment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/_LetterSpacing")]
public class LetterSpacing : BaseMeshEffect
{
    /// <summary>
    /// Measured in hundredths of the font size, so a value of 10 at font size 20 moves each
    /// following character 2 units.
    /// </summary>
    [SerializeField]
    private float m_spacing;

    protected LetterSpacing()
    {
    }

    public float spacing
    {
        get
        {
            return m_spacing;
        }
        set
        {
            if (m_spacing == value)
            {
                return;
            }
            m_spacing = value;
            if (base.graphic != null)
            {
                base.graphic.SetVerticesDirty();
            }
        }
    }

    public override void ModifyMesh(VertexHelper vertexHelper)
    {
        if (!this.IsActive())
        {
            return;
        }
        // Each character fills six consecutive vertices of this triangle stream (two triangles),
        // which the index arithmetic below relies on.
        List<UIVertex> verList = new List<UIVertex>();
        vertexHelper.GetUIVertexStream(verList);

        Text text = GetComponent<Text>();
        if (text == null)
        {
            Debug.LogWarning("LetterSpacing: Missing Text component");
            return;
        }
        // Lines are handled separately so each line's offset restarts at zero; the newline
        // characters themselves do not count toward any line's length.
        string[] lineArr = text.text.Split('\n');

        Vector3 calculatedPos;

        float letterSpacing = spacing * text.fontSize / 100;

        float alignmentFactor;
        switch (text.alignment)
        {
            case TextAnchor.LowerLeft:
            case TextAnchor.MiddleLeft:
            case TextAnchor.UpperLeft:
                alignmentFactor = 0f;
                break;
            case TextAnchor.LowerCenter:
            case TextAnchor.MiddleCenter:
            case TextAnchor.UpperCenter:
                alignmentFactor = 0.5f;
                break;
            case TextAnchor.LowerRight:
            case TextAnchor.MiddleRight:
            case TextAnchor.UpperRight:
                alignmentFactor = 1f;
                break;
            default:
                alignmentFactor = 0f;
                break;
        }

        // Counts characters across all lines to address their quads, while i restarts at every
        // line.
        int iOld = 0;
        for (int j = 0; j < lineArr.Length; j++)
        {
            string lineStr = lineArr[j];
            // Shifts the line back by the share of its added width that the alignment calls for.
            // For "abc" with letterSpacing 2 and centered text the correction is 2, giving offsets
            // -2, 0, 2. Right alignment gives -4, -2, 0, so the last character stays where it was.
            float alignmentCorrection = letterSpacing * alignmentFactor * (lineStr.Length - 1);
            for (int i = 0; i < lineStr.Length; i++)
            {
                int _i_x_6 = iOld * 6;
                int _i_x_61 = iOld * 6 + 1;
                int _i_x_62 = iOld * 6 + 2;
                int _i_x_63 = iOld * 6 + 3;
                int _i_x_64 = iOld * 6 + 4;
                int _i_x_65 = iOld * 6 + 5;

                // Stops once the stream has fewer quads than characters; this return skips the
                // rewrite at the end, so none of the shifts take effect.
                if (_i_x_65 > verList.Count - 1)
                {
                    return;
                }
                UIVertex uiVertex = verList[_i_x_6];
                UIVertex uiVertex2 = verList[_i_x_61];
                UIVertex uiVertex3 = verList[_i_x_62];
                UIVertex uiVertex4 = verList[_i_x_63];
                UIVertex uiVertex5 = verList[_i_x_64];
                UIVertex uiVertex6 = verList[_i_x_65];

                calculatedPos = Vector3.right * (letterSpacing * i - alignmentCorrection);

                uiVertex.position += calculatedPos;
                uiVertex2.position += calculatedPos;
                uiVertex3.position += calculatedPos;
                uiVertex4.position += calculatedPos;
                uiVertex5.position += calculatedPos;
                uiVertex6.position += calculatedPos;

                // UIVertex is a struct, so the shifted copies must be written back into the list.
                verList[_i_x_6] = uiVertex;
                verList[_i_x_61] = uiVertex2;
                verList[_i_x_62] = uiVertex3;
                verList[_i_x_63] = uiVertex4;
                verList[_i_x_64] = uiVertex5;
                verList[_i_x_65] = uiVertex6;

                iOld++;
            }
        }
        // The helper still holds the unshifted quads, which the shifted stream replaces.
        vertexHelper.Clear();
        vertexHelper.AddUIVertexTriangleStream(verList);
    }
}
