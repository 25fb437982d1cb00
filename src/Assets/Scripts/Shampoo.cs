/*
 * Lets the player drag the shampoo bottle after the pointer until it touches "shampoo-pos". There
 * it locks in place and drips ten bubbles about 0.2 seconds apart, then removes itself and its
 * target and shows btnSpongAnim. stopDrag switches between the dragging phase (0) and the dripping
 * phase (1).
 */
using UnityEngine;

public class Shampoo : MonoBehaviour {

	public Camera cam;
	public GameObject bubble;
	private float maxWidth;
	private float maxHeight;
	private GameObject hint;
	private int stopDrag;
	private int countBubble;
	private float bubbleTime;


	// Use this for initialization
	void Start () {
		if(cam == null) {
			cam = Camera.main;
		}
		
		Vector3 upperCorner = new Vector3(Screen.width,Screen.height,0.0f);
		Vector3 targetWidth = cam.ScreenToWorldPoint(upperCorner);
	
		float imageWidth = renderer.bounds.extents.x;
		float imageHeight = renderer.bounds.extents.y;

		// Half-extents are subtracted so the whole sprite stays on screen; the lower bounds used
		// later are the negatives of these, which matches the view when the camera is centred on
		// the world origin.
		maxWidth = targetWidth.x - imageWidth;
		maxHeight = targetWidth.y - imageHeight;

		stopDrag = 0;
		bubbleTime = 0;
		countBubble = 0;
	}

	void FixedUpdate() {
	  if(stopDrag==1){
			bubbleTime+=Time.deltaTime;
		}
	  if(stopDrag == 0){
			Vector3 targetPosition = cam.ScreenToWorldPoint (Input.mousePosition);
			Vector3 imagePos = new Vector3 (targetPosition.x, targetPosition.y, 0);
			float targX = Mathf.Clamp (imagePos.x, -maxWidth, maxWidth);
			float targY = Mathf.Clamp (imagePos.y, -maxHeight, maxHeight);
			imagePos = new Vector3 (targX, targY, imagePos.z);
			// Moves at most 30 units per second, so the bottle trails a fast pointer instead of
			// jumping to it.
			transform.position = Vector3.MoveTowards (transform.position, imagePos, Time.deltaTime * 30);
		}


		if (bubbleTime > 0.2 && countBubble < 10 && stopDrag == 1) {
			Debug.Log("Create Buuble");
			Instantiate(bubble, GameObject.Find("drop_pos").transform.position, Quaternion.identity);
			bubbleTime = 0;
			countBubble++;
		}
	  if(countBubble == 10) {
			Destroy(GameObject.Find ("shampoo-pos"));
			Destroy(transform.gameObject);
			GameObject.Find("btnSpongAnim").renderer.enabled = true;
		}
	}

	void OnTriggerEnter2D(Collider2D col) { 
		if(col.transform.name.Equals ("shampoo-pos")) {
			transform.rigidbody2D.transform.position = GameObject.Find("shampoo-pos").transform.position;
			stopDrag = 1;
		}
	}
}
