/*
 * Moves the object by keyboard: W and S step along z, and A or D add sideways motion that speeds
 * up while held.
 */
using UnityEngine;

public class bike : MonoBehaviour {
	private float zspd = 0.1f;
	private float xspd = 0.01f;

	void Start () {
	
	}
	void Update () {
		if(Input.GetKey (KeyCode.W)){						
			transform.position += new Vector3(0,0,zspd);
			if(Input.GetKey(KeyCode.D)){
				transform.position += new Vector3(xspd,0,0);


			}else if(Input.GetKey(KeyCode.A)){
				transform.position -= new Vector3(xspd,0,0);
			}
			

		}
			
		if(Input.GetKey (KeyCode.S)){						
			transform.position -= new Vector3(0,0,zspd);
			// While reversing, D and A swap sideways directions.
			if(Input.GetKey(KeyCode.D)){
				transform.position -= new Vector3(xspd,0,0);
				
				
			}else if(Input.GetKey(KeyCode.A)){
				transform.position += new Vector3(xspd,0,0);
			}
			
			
		}
		if(Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.A)){
			// Grows 0.001 per frame, so ten frames of holding reach 0.02; releasing both resets
			// it.
			xspd += 0.001f;
		}else{
			xspd = 0.01f;
		}
	}
	}
