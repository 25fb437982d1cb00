using UnityEngine;

public class btnNext : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			
			Vector2 touch_point = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch_point),
			                                     Vector2.zero);
			
			if (hit)
			{
			  // Only plays the click sound. The scene change comes from the room script that
			  // raycasts the same tap.
			  if(hit.transform.name.Equals("btnNext")) {
					this.audio.Play();
				}
			}
		}
	}
}
