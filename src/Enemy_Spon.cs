/*
 * When the player leaves this trigger, spawns a wave of zombies: four around each of four spawn
 * points with random headings, plus one chaser at this object that pursues at once.
 */
using UnityEngine;

public class Enemy_Spon : MonoBehaviour {

	public GameObject enemy;
	public GameObject enemy_spon_0;
	public GameObject enemy_spon_1;
	public GameObject enemy_spon_2;
	public GameObject enemy_spon_3;
		private Vector3[] add_trans = new Vector3[4];



	void Start () {
		// Offsets are 50 units along ±x and ±z; a spawn point at (10,0,0) yields zombies at
		// (60,0,0), (-40,0,0), (10,0,50) and (10,0,-50).
		add_trans[0]=new Vector3(50,0,0);
		add_trans[1]=new Vector3(-50,0,0);
		add_trans[2]=new Vector3(0,0,50);
		add_trans[3]=new Vector3(0,0,-50);
	}

	void Spon(){
	
		for(int i=0;i<4;i++){
			GameObject instance = Instantiate(enemy, enemy_spon_0.transform.position+add_trans[i],transform.rotation )as GameObject;
			Vector3 r = new Vector3(0,Random.value*360,0);
			instance.transform.Rotate (r);
		}
		for(int i=0;i<4;i++){
			GameObject instance = Instantiate(enemy, enemy_spon_1.transform.position+add_trans[i],transform.rotation )as GameObject;
			Vector3 r = new Vector3(0,Random.value*360,0);
			instance.transform.Rotate (r);
		}
		for(int i=0;i<4;i++){
			GameObject instance = Instantiate(enemy, enemy_spon_2.transform.position+add_trans[i],transform.rotation )as GameObject;
			Vector3 r = new Vector3(0,Random.value*360,0);
			instance.transform.Rotate (r);
		}
		for(int i=0;i<4;i++){
			GameObject instance = Instantiate(enemy, enemy_spon_3.transform.position+add_trans[i],transform.rotation )as GameObject;
			Vector3 r = new Vector3(0,Random.value*360,0);
			instance.transform.Rotate (r);
		}
		GameObject chaser = Instantiate(enemy, transform.position,transform.rotation)as GameObject;
		// Setting act skips the wait for the player to enter this zombie's trigger.
		chaser.GetComponent<Enemy_Main> ().act = true;

	}
	void Update () {
	
	}



	/// <summary>
	/// Every exit spawns another 17 zombies.
	/// </summary>
	void OnTriggerExit(Collider coll){
		
		if (coll.gameObject.tag == "plyer") {
			Spon ();
				}
	
	}
}
