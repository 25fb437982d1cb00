/*
 * Towel tool that follows the pointer within the screen and fades the "water" object by 0.2 alpha
 * on each trigger entry. Once the water is faded out it removes both objects and enables btnNext's
 * renderer and collider, so the button can be seen and clicked.
 */
using UnityEngine;

public class Tissue : MonoBehaviour {

	public Camera cam;
	private float maxWidth;
	private float maxHeight;
	private Color color;


	// Use this for initialization
	void Start () {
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
		if (col.transform.name.Equals("water")) {
			color = col.renderer.material.color;
			color.a -= 0.2f;
			col.renderer.material.color = color;
			// Starting from alpha 1, five touches give 0.8, 0.6, 0.4, 0.2 and about 0, and only
			// the fifth falls under 0.1; the colour is read back from the material after it is
			// assigned.
			if(col.renderer.material.color.a < 0.1) {
				Destroy(col.gameObject);
				Destroy(transform.gameObject);
				GameObject.Find("btnNext").renderer.enabled = true;
				GameObject.Find("btnNext").collider2D.enabled = true;
			}
		}
	}
}
