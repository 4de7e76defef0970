/*
 * Converts between radians and degrees, and gives the direction of a vector in the XY plane as an
 * angle from 0 up to 360 degrees.
 */
using UnityEngine;

public class Func_MathHelper
{
    /// <summary>
    /// Measures counterclockwise from +x and ignores z. Vectors on an axis get fixed angles;
    /// otherwise the acute angle from Atan is placed by quadrant, so (-1, 1) gives 180 - 45 = 135.
    /// The zero vector matches no branch and returns 0.
    /// </summary>
    public static float GetAngelByTwoVector3(Vector3 vec3_target)
    {
        float angle_target = 0.0f;
        if (vec3_target.x == 0 && vec3_target.y > 0)
        {
            angle_target = 90.0f;
        }
        else if (vec3_target.x == 0 && vec3_target.y < 0)
        {
            angle_target = 270.0f;
        }
        else if (vec3_target.y == 0 && vec3_target.x > 0)
        {
            angle_target = 0.0f;
        }
        else if (vec3_target.y == 0 && vec3_target.x < 0)
        {
            angle_target = 180.0f;
        }
        else if (vec3_target.x > 0 && vec3_target.y > 0)
        {
            angle_target = Rad_2_Deg(Mathf.Atan(Mathf.Abs(vec3_target.y) / Mathf.Abs(vec3_target.x)));
        }
        else if (vec3_target.x < 0 && vec3_target.y > 0)
        {
            angle_target = 180.0f - Rad_2_Deg(Mathf.Atan(Mathf.Abs(vec3_target.y) / Mathf.Abs(vec3_target.x)));
        }
        else if (vec3_target.x < 0 && vec3_target.y < 0)
        {
            angle_target = 180.0f + Rad_2_Deg(Mathf.Atan(Mathf.Abs(vec3_target.y) / Mathf.Abs(vec3_target.x)));
        }
        else if (vec3_target.x > 0 && vec3_target.y < 0)
        {
            angle_target = 360.0f - Rad_2_Deg(Mathf.Atan(Mathf.Abs(vec3_target.y) / Mathf.Abs(vec3_target.x)));
        }
        return angle_target;
    }//返回二者夹角

    public static float Rad_2_Deg(float RadNum)
    {
        return RadNum * Mathf.Rad2Deg;
    }//弧度制换位角度制

    public static float Deg_2_Rad(float DegNum)
    {
        return DegNum * Mathf.Deg2Rad;
    }//角度制换位弧度制
}
