/*
 * Runs the tyre-choosing screen. It swaps in the second bus sprite when the "Bus" preference is
 * "2", stores a clicked tyre's number under "Tyre" and shows only that tyre, and loads "Gameover"
 * from btnNext.
 */
using UnityEngine;

public class Tyreroom : MonoBehaviour {

    public Sprite Bus_sprite;
	// Use this for initialization
	void Start () {
	    if(PlayerPrefs.GetString("Bus").Equals("2")) {
			GameObject.Find("Bus").GetComponent<SpriteRenderer>().sprite = Bus_sprite;
		}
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
				if (hit.transform.name.Equals("btnNext"))
				{
					Application.LoadLevel("Gameover");
				}
				else  
				{
					GameObject.Find("tyre7").renderer.enabled = false;
					GameObject.Find("tyre8").renderer.enabled = false;
					
					string name = hit.transform.name;
					audio.Play ();
					// The number is the name's last character, e.g. "tyre3" saves "3", which
					// Logoroom later parses; a name that doesn't end in a digit makes the
					// int.Parse below throw.
					PlayerPrefs.SetString ("Tyre", name.Substring (name.Length - 1));
					for (int i = 1; i<7; i++) {
						if (i == int.Parse(name.Substring(name.Length - 1))) {
							GameObject.Find ("tyre"+i).renderer.enabled = true;
						}
						else {
							GameObject.Find ("tyre"+i).renderer.enabled = false;
						}
					}
					GameObject.Find("btnNext").renderer.enabled = true;
				}
				
			}
			
		}
	}
}
