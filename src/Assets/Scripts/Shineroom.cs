/*
 * Drives the shine scene: the object slides toward Target at 3 units per second while spinning
 * both tyre bodies, and shows btnNext on arrival. From then on it launches a firework at a random
 * on-screen point about once a second, and clicking btnNext loads "BusTyre".
 */
using UnityEngine;

public class Shineroom : MonoBehaviour {

	public GameObject Target;
	public GameObject tyre1;
	public GameObject tyre2;
	public GameObject firework;
	private float fireworktime;
	public Sprite Bus_sprite;

	// Use this for initialization
	void Start () {
		fireworktime = 0;
		if(PlayerPrefs.GetString("Bus").Equals("2")) {
			GameObject.Find("Bus").GetComponent<SpriteRenderer>().sprite = Bus_sprite;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// MoveTowards lands exactly on the target once it is within one step, so this test becomes
		// true and the tyres stop turning.
		if(this.transform.position == Target.transform.position) {
			GameObject.Find("btnNext").renderer.enabled = true;
		}
		else {
			this.transform.position = Vector3.MoveTowards (transform.position, 
			                                          Target.transform.position, Time.deltaTime * 3);
			tyre1.transform.rigidbody2D.MoveRotation( tyre1.transform.rigidbody2D.rotation + 20);
			tyre2.transform.rigidbody2D.MoveRotation( tyre2.transform.rigidbody2D.rotation + 20);
		}

		if (Input.GetMouseButtonDown(0))
		{
			Vector2 touch_point = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch_point),
			                                     Vector2.zero);
			if (hit)
			{
				if(hit.transform.name.Equals("btnNext"))
				{
					Application.LoadLevel("BusTyre");
				}
				
			}
		}


		if(GameObject.Find("btnNext").renderer.enabled) {
			fireworktime+=Time.deltaTime;
			if(fireworktime>1){
				// The depth is half the far clip distance, so the converted point lies in front of
				// the camera.
				Vector3 fireworkPos = Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(0,Screen.width),Random.Range(0,Screen.height), Camera.main.farClipPlane/2f ) );
				Instantiate(firework, fireworkPos, Quaternion.identity);
				firework.renderer.sortingLayerName = "controls";//controls over all
				fireworktime = 0;
			}
		}
	}
}
