/*
 * Runs the logo-choosing screen. On start it shows only the tyre saved under the "Tyre"
 * preference. Each click then either picks a logo or, on btnNext, loads the game-over scene that
 * matches the saved "car" value.
 */
using UnityEngine;

public class Logoroom : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only tyre2 to tyre6 are toggled here, and the saved value is parsed on every pass;
		// int.Parse throws if it is empty or not a number.
		for (int i = 2; i<7; i++) {
			if (i == int.Parse(PlayerPrefs.GetString("Tyre"))) {
				GameObject.Find ("tyre"+i).renderer.enabled = true;
			}
			else {
				GameObject.Find ("tyre"+i).renderer.enabled = false;
			}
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
					if (PlayerPrefs.GetString("car").Equals("1")) {
						Application.LoadLevel ("Car1Gameover");
					} else if (PlayerPrefs.GetString("car").Equals("2")) {
						Application.LoadLevel ("Car2Gameover");
					}
				}
				
				else  
				{
					string name = hit.transform.name;
					audio.Play ();
					// The logo number is the last character of the clicked object's name, e.g.
					// "logo4" stores "4" and leaves only logo4 of logo1..logo6 visible; the value
					// is saved before the int.Parse below runs.
					PlayerPrefs.SetString ("Logo", name.Substring (name.Length - 1));
					for (int i = 1; i<7; i++) {
						if (i == int.Parse(name.Substring(name.Length - 1))) {
							GameObject.Find ("logo"+i).renderer.enabled = true;
						}
						else {
							GameObject.Find ("logo"+i).renderer.enabled = false;
						}
					}
					GameObject.Find("btnNext").renderer.enabled = true;
				}
				
			}
			
		}
	}
}
