using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slides this object along world X at a constant speed for as long as it is enabled; speed is in
/// world units per second.
/// </summary>
public class MovingObjects : MonoBehaviour
{
    public float runningSpeed = 2f;

    // OnEnable is called each time the object is enabled, so a reused object moves again
    void OnEnable()
    {
        StartCoroutine(DORun());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator DORun()
    {
        // Never ends on its own; it stops only when the object is disabled or destroyed.
        while (true)
        {
            Vector3 newPos = transform.position;
            // Scaling by deltaTime keeps speed frame-rate independent: at 2 units/s and 60 fps
            // each frame moves about 0.033 units.
            newPos.x = transform.position.x + runningSpeed * Time.deltaTime;
            transform.position = newPos;
            yield return new WaitForEndOfFrame();
        }
    }
}
