using UnityEngine;

public class Roller : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Reveals any collider the roller touches by enabling its renderer.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		Debug.Log (col.transform.name);
		col.renderer.enabled = true;
	}
}
