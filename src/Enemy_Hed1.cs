using UnityEngine;

public class Enemy_Hed1 : MonoBehaviour {

	public GameObject enemy_main;
	public GameObject zonbi;
	private GameObject game_main;
	// Use this for initialization
	void Start () {
		enemy_main = (transform.root).gameObject;
		// Finds the body part under this zombie's own root, since every zombie has the same name.
		zonbi = enemy_main.transform.FindChild("zonbi").gameObject;
		game_main = GameObject.Find("game_main");
	

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// A head hit scores 500 at once and takes 5 hp.
	/// </summary>
	void OnTriggerEnter(Collider coll){
		if(coll.gameObject.tag == "balet"){
			game_main.SendMessage("Score_Add", 500);
			zonbi.SendMessage("Enemy_Body_Hp",5);
			Destroy(coll.gameObject);

		}
	
	}
}
