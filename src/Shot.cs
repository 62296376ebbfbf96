using UnityEngine;

public class Shot : MonoBehaviour {

	public GameObject balet;
	private GameObject gun;

	// Use this for initialization
	void Start () {
		gun = GameObject.Find("gun");
	}
	
	/// <summary>
	/// Sent by charcter every frame with the aim state; while aiming, each left click fires one
	/// bullet from the gun.
	/// </summary>
	void Shot_Act(bool set){
		if (set && Input.GetMouseButtonDown(0)) {
			Instantiate(balet, gun.transform.position, gun.transform.rotation);
		}
	}
}
