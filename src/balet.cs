/*
 * On spawn, fires the bullet along the camera ray through the mouse and destroys it after one
 * second.
 */
using UnityEngine;

public class balet : MonoBehaviour {

	void Start () {
		Vector3 mousePosition = Input.mousePosition;
		Ray ray = Camera.main.ScreenPointToRay (mousePosition);
		Vector3 hitDir = ray.direction.normalized;
		GetComponent<Rigidbody>().AddForce(hitDir *100, ForceMode.Impulse);
		Destroy(gameObject,1.0f);
	}
	
	void Update () {
	
	}
}
