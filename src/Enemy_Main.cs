/*
 * Moves a zombie: once act is set it steers toward the player each frame while game_main's game
 * flag is true, and otherwise drifts forward at a tenth of speed.
 */
using UnityEngine;

public class Enemy_Main : MonoBehaviour {
	public bool act;
	private GameObject zonbi;
	private GameObject plyer;
	public float speed;
	private Game_Main game_main;
	private AudioSource oudio;
	public AudioClip zonbi_sound;
	void Start () {
		plyer = GameObject.FindWithTag("plyer");
		zonbi = transform.FindChild ("zonbi").gameObject;
		game_main = GameObject.Find ("game_main").GetComponent<Game_Main> ();
		oudio = transform.FindChild ("zonbi_oudio").GetComponent<AudioSource> ();

	}
	
	// Update is called once per frame
	void Update () {
		if (act && game_main.game) {
				
				Vector3 l = (plyer.transform.position - transform.position);
				transform.rotation = Quaternion.LookRotation (l);
				transform.position += transform.forward*speed;
				} else {
			transform.position += transform.forward*speed*0.1f;


				}	}

	/// <summary>
	/// Fires on every physics step the player stays inside the trigger, so the groan replays and
	/// act stays set.
	/// </summary>
	void OnTriggerStay(Collider coll){
	
		if(coll.gameObject.tag == "plyer"){
			oudio.clip = zonbi_sound;
			oudio.PlayOneShot(oudio.clip);
			act = true;
		}
	}
}
