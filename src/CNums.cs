/*
 * Shows an integer as a row of digit images drawn from a pool under the first child, with a jump
 * animation. Awake puts every Image under that child into the off queue. ChangedNum starts a jump;
 * when a second tween completes, it returns the shown images to the off queue and takes one image
 * for each character of the new value, giving it the sprite whose name is that character.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CNums : MonoBehaviour
{

    private static Dictionary<char, Sprite> dicIndexMapSprite;

    public bool isSetGradient = false;//是否设置渐变
    public GradientDir gradientDir;//渐变方向
    public Color StartColor;
    public Color EndColor;
    Queue<Image> queueOnItems = new Queue<Image>();
    Queue<Image> queueOffItems = new Queue<Image>();
    public float jumpDis = 1;
    public float jumpTime = 1;
    public int jumpCount = 2;

    private Color defaultColor = new Color(1, 1, 1, 1);

    public static Dictionary<char, Sprite> DicIndexMapSprite
    {
        get
        {
            // Loaded once for all instances. Each sprite in Resources/nums needs a one-character
            // name, since char.Parse throws otherwise, and a repeated name makes Add throw.
            if (dicIndexMapSprite == null)
            {
                Sprite[] sps = Resources.LoadAll<Sprite>("nums");
                dicIndexMapSprite = new Dictionary<char, Sprite>();
                for (int i = 0; i < sps.Length; i++)
                {
                    dicIndexMapSprite.Add(char.Parse(sps[i].name),sps[i]);
                }
            }
            return dicIndexMapSprite;
        }
    }

    Image[] arrOnItems
    {
        get
        {
            return queueOnItems.ToArray();
        }
    }

    Image[] arrOffItems
    {
        get
        {
            return queueOffItems.ToArray();
        }
    }

    private void Awake()
    {
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            queueOffItems.Enqueue(transform.GetChild(0).GetChild(i).GetComponent<Image>());
        }
    }

    IEnumerator Test()
    {
        ChangedNum(22002);
        yield return new WaitForSeconds(2);
        ChangedNum(3445234);
    }

    public void ChangedNum(int NewValue)
    {
        // Jumps to jumpDis above the current position with power 50 and jumpCount hops, then snaps
        // to local zero when done.
        transform.GetChild(0).DOLocalJump(transform.GetChild(0).localPosition + Vector3.up*jumpDis, 50, jumpCount, jumpTime).OnComplete(() => {transform.GetChild(0).localPosition = Vector3.zero;});//上跳
        // Scaling by zero leaves the scale unchanged, so this tween only delays the digit swap
        // until 80% of jumpTime.
        transform.GetChild(0).DOBlendableScaleBy(Vector3.zero, jumpTime*0.8f).OnComplete(() => //点 放大
       {
           int onCount = queueOnItems.Count;
           for (int i = 0; i < onCount; i++)
           {
               Image img = queueOnItems.Dequeue();
               img.gameObject.SetActive(false);                           
               queueOffItems.Enqueue(img);
           }
           // Example: 22002 uses five images showing 2, 2, 0, 0, 2. The pool must hold at least as
           // many images as there are characters, because Dequeue on an empty queue throws.
           for (int i = 0; i < NewValue.ToString().Length; i++)
           {
               Image img = queueOffItems.Dequeue();
               img.sprite = DicIndexMapSprite[NewValue.ToString()[i]];
               if (isSetGradient)
               {
                   img.GetComponent<C_Gradient>().SetBaseInfo(StartColor, EndColor, gradientDir);
               }
               img.gameObject.SetActive(true);
               // The images rotate through the queues, so each one shown goes last among its
               // siblings to keep the digits in order.
               img.transform.SetAsLastSibling();
               queueOnItems.Enqueue(img);
           }    
        
       });

    }
}
