/*
 * Converts radians to degrees and back by scaling with 180/π in double precision, then returns a
 * float.
 */
using UnityEngine;

public class AngleTransform
{
    public static float radian2angle(float radian)
    {
        return (float)(radian * 180 / System.Math.PI);
    }
    public static float angle2radian(float angle)
    {
        return (float)(angle * System.Math.PI / 180.0);
    }
}
