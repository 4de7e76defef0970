using UnityEngine;

/// <summary>
/// Marker component that PlayerController uses to find the player's sprite child.
/// </summary>
public class PlayerSprite : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
