using UnityEngine;

public class Enemy_Pub : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hands the children to the scene root, then removes this holder.
		transform.DetachChildren ();
		Destroy (gameObject);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
