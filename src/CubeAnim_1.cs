/*
 * Bobs the object up and down endlessly with DOTween: each cycle moves it MoveDistance one way
 * over 1.5 s and back over 1.5 s, and only then allows the next cycle to start.
 */
using UnityEngine;
using DG.Tweening;

public class CubeAnim_1 : MonoBehaviour
{
    private bool isBegin;
    public float MoveDistance;
    private RectTransform _rectTrans;
    public AllEnum.MoveDirection moveDirection;


    void Awake()
    {
        _rectTrans = transform.GetComponent<RectTransform>();
    }
    void Start()
    {
        isBegin = true;
    }

    void Update()
    {
        // isBegin stays false while a cycle's tweens run, so Update starts nothing new until the
        // return tween completes.
        if (isBegin)
        {
            isBegin = false;
            if (moveDirection == AllEnum.MoveDirection.up)
            {
                transform.DOLocalMoveY(transform.localPosition.y + MoveDistance, 1.5f, false).OnComplete(() =>         {
                    // The return target is read when the first tween ends, so the object lands
                    // back at its start; for example, y 0 with MoveDistance 20 goes to 20 and then
                    // back to 0.
                    transform.DOLocalMoveY(transform.localPosition.y - MoveDistance, 1.5f, false).OnComplete(() =>     {
                        isBegin = true;
                    });
                });
            }
            else
            {
                transform.DOLocalMoveY(transform.localPosition.y - MoveDistance, 1.5f, false).OnComplete(() =>         {
                    transform.DOLocalMoveY(transform.localPosition.y + MoveDistance, 1.5f, false).OnComplete(() =>     {
                        isBegin = true;
                    });
                });
            }
        }
    }
}
