/*
 * A kill zone: a colliding player ends the game through game_main, while a colliding enemy is
 * destroyed.
 */
using UnityEngine;

public class Deth_Zoon : MonoBehaviour
{

	private GameObject game_main;

	void Start (){
		game_main = GameObject.Find ("game_main");
	}

	// Update is called once per frame
	void Update (){
	
	}
	
	void OnCollisionEnter(Collision coll) {
		if(coll.gameObject.tag=="plyer"){
			game_main.SendMessage("Game_Over");
		}	

		if(coll.gameObject.tag=="enemy"){
			Destroy(coll.gameObject);
		}
	
	}
}
