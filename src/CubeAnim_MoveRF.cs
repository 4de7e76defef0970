/*
 * Slides the object along its local x axis at speed units per second and reverses whenever it is
 * at least 100 units from its starting localPosition. The result is a sweep of about 100 units to
 * each side of that point.
 */
using UnityEngine;

public class CubeAnim_MoveRF : MonoBehaviour
{
    public AllEnum.MoveDirection moveDir;
    public float speed;

    float distance;
    Vector3 oldPos;
    void Start()
    {
        oldPos = transform.localPosition;
    }
    void Update()
    {
        if (moveDir == AllEnum.MoveDirection.right)
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed,Space.Self);
            distance = Vector3.Distance(oldPos, transform.localPosition);
            if (distance >= 100)
            {
                moveDir = AllEnum.MoveDirection.left;
            }
        }
        else
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed*-1, Space.Self);
            distance = Vector3.Distance(oldPos, transform.localPosition);
            if (distance >= 100)
            {
                moveDir = AllEnum.MoveDirection.right;
            }
        }
    }
}
