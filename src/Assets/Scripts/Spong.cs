/*
 * Sponge tool that follows the pointer within the screen and steps the "1".."10" mud stages
 * forward on each touch of the "1" collider. Jhag holds the next stage to show; Start shows stage
 * 1 and sets Jhag to 2.
 */
using UnityEngine;

public class Spong : MonoBehaviour {

	public Camera cam;
	private float maxWidth;
	private float maxHeight;
	private int Jhag;

	// Use this for initialization
	void Start () {
		Jhag = 1;
		GameObject.Find(""+Jhag).renderer.enabled = true;
		Jhag++;
		if(cam == null) {
			cam = Camera.main;
		}
		
		Vector3 upperCorner = new Vector3(Screen.width,Screen.height,0.0f);
		Vector3 targetWidth = cam.ScreenToWorldPoint(upperCorner);
		
		float imageWidth = renderer.bounds.extents.x;
		float imageHeight = renderer.bounds.extents.y;
		
		maxWidth = targetWidth.x - imageWidth;
		maxHeight = targetWidth.y - imageHeight;		
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 targetPosition = cam.ScreenToWorldPoint (Input.mousePosition);
		Vector3 imagePos = new Vector3 (targetPosition.x, targetPosition.y, 0);
		float targX = Mathf.Clamp (imagePos.x, -maxWidth, maxWidth);
		float targY = Mathf.Clamp (imagePos.y, -maxHeight, maxHeight);
		imagePos = new Vector3 (targX, targY, imagePos.z);
		
		transform.position = Vector3.MoveTowards (transform.position, 
		                                          imagePos, Time.deltaTime * 30);
	}

	void OnTriggerEnter2D(Collider2D col) {
		Debug.Log("Jhag Collider: "+col.transform.name);
		if(col.transform.name.Equals("1")){
			// Trace: contacts with Jhag 2 to 10 show stages 2 to 10, each time hiding the previous
			// stage. The tenth contact, at 11, removes the sponge and mud and shows showerAnim.
			if(Jhag < 11){
				GameObject.Find(""+Jhag).renderer.enabled = true;
				GameObject.Find(""+(Jhag-1)).renderer.enabled = false;
			Jhag ++;
			}
			else {
				Destroy(transform.gameObject);
				GameObject.Find("showerAnim").renderer.enabled = true;
				GameObject.Find("mud").renderer.enabled = false;
			}
		}
		
	}
}
