/*
 * Water drop that deletes itself on reaching "dropfall-pos" and counts hits on "1" in the "drops"
 * preference. Every 30 hits, while "Jhag" is above 1, it hides stage Jhag and shows the stage
 * below it.
 */
using UnityEngine;

public class selfDestruct : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.transform.name.Equals ("dropfall-pos")) {
			Destroy (this.gameObject);
		}
		
		if (col.transform.name.Equals ("1")) {
			PlayerPrefs.SetInt ("drops", PlayerPrefs.GetInt ("drops") + 1);
			// Starting from 10, this takes 9 × 30 = 270 hits to reach stage 1, where it stops.
			if (PlayerPrefs.GetInt ("drops") == 30 && PlayerPrefs.GetInt ("Jhag") > 1) {
				int jhag = PlayerPrefs.GetInt ("Jhag");
				GameObject.Find ("" + jhag).renderer.enabled = false;
				jhag = jhag - 1;
				PlayerPrefs.SetInt ("Jhag", jhag);
				GameObject.Find ("" + jhag).renderer.enabled = true;
				PlayerPrefs.SetInt ("drops", 0);
				Debug.Log ("Jhag: " + PlayerPrefs.GetInt ("Jhag"));
			}
		}
	}
}
