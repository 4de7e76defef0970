/*
 * Spins the object about its z axis at Speed degrees per second; Zd turns it the negative way and
 * any other value turns it the positive way.
 */
using UnityEngine;

public class CubeAnim_Rotation : MonoBehaviour
{

    public int Speed;
    public AllEnum.RotateDirection rota;
    void Start()
    {
    }

    void Update()
    {
        if (rota == AllEnum.RotateDirection.Zd)
        {
            transform.Rotate(Vector3.forward * -1, Time.deltaTime * Speed);
        }
        else
        {
            transform.Rotate(Vector3.forward, Time.deltaTime * Speed);
        }

    }
}
