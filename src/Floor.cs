/*
 * Each frame copies the player's x into this object's position and keeps its own y and z.
 */
using UnityEngine;

/// <summary>
/// 跟随人移动
/// </summary>
public class Floor : MonoBehaviour {
	void Start () {	
	}
	void Update () {

		Vector3 temp = transform.position;
		temp.x= PlayerController.instance.transform.position.x;
		transform.position = temp;
	}
}
