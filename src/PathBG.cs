/*
 * Destroys its parent path segment once it leaves the trigger named OutOfBoundTrigger.
 */
using UnityEngine;

public class PathBG : MonoBehaviour
{

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.name == "OutOfBoundTrigger")
        {
            Debug.Log("PATH OUT OF BOUND");
            Destroy(this.transform.parent.gameObject);
            Debug.Log("销毁物体");
        }
    }
}
