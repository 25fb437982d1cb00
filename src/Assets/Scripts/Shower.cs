/*
 * Controls the shower tool: clicking the spawned "shower(Clone)" starts dragging, after which it
 * follows the pointer and drops a water prefab at a random drop spot every frame. It finishes when
 * the object named "1" is visible again, which selfDestruct brings about as drops step the dirt
 * stages back down; it then shows towelAnim and water.
 */
using UnityEngine;

public class Shower : MonoBehaviour {
	public Camera cam;
	private float maxWidth;
	private float maxHeight;
	private int drop_pos;
	private int drag;

	public GameObject drop;

	// Use this for initialization
	void Start () {
		drag = 0;
		if(cam == null) {
			cam = Camera.main;
		}
		drop_pos = 1;

		Vector3 upperCorner = new Vector3(Screen.width,Screen.height,0.0f);
		Vector3 targetWidth = cam.ScreenToWorldPoint(upperCorner);
		
		float imageWidth = renderer.bounds.extents.x;
		float imageHeight = renderer.bounds.extents.y;
		
		maxWidth = targetWidth.x - imageWidth;
		maxHeight = targetWidth.y - imageHeight;		

	}
	
	// Update is called once per frame
	void Update () {
		if(drag == 1) {
			Vector3 targetPosition = cam.ScreenToWorldPoint (Input.mousePosition);
			Vector3 imagePos = new Vector3 (targetPosition.x, targetPosition.y, 0);
			float targX = Mathf.Clamp (imagePos.x, -maxWidth, maxWidth);
			float targY = Mathf.Clamp (imagePos.y, -maxHeight, maxWidth);
			imagePos = new Vector3 (targetPosition.x, targetPosition.y, imagePos.z);
			
			transform.position = Vector3.MoveTowards (transform.position, 
			                                          imagePos, Time.deltaTime * 30);
		}

		// Random.Range with integer arguments excludes the upper bound, so the spot is drop-pos1
		// to drop-pos19.
		drop_pos = Random.Range (1, 20);

		if(GameObject.Find("1").renderer.enabled) {
			Destroy(transform.gameObject);
			GameObject.Find("towelAnim").renderer.enabled = true;
			GameObject.Find("water").renderer.enabled = true;
		}
		else if(drag == 1){
			Instantiate(drop, GameObject.Find ("drop-pos"+drop_pos).transform.position, Quaternion.identity);
		}

		if(Input.GetMouseButtonDown(0))
		{
			
			Vector2 touch_point = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch_point),
			                                     Vector2.zero);
			
			if (hit)
			{
				// Matches the name Unity gives an instantiated prefab copy, so only the spawned
				// shower starts the drag.
				if(hit.transform.name.Equals("shower(Clone)"))
				{
					drag = 1;
					audio.Play();
				}
				
			}
		}
	}

}
