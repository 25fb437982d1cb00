/*
 * Runs the wash scene as a fixed sequence of tools: blower, tyre duster, soap, shower, towel.
 * intControl records how far the sequence has got. Each tool button works only at its own step,
 * where it is removed, its hint animation is hidden, and the matching prefab from controls is
 * spawned. Once btnNext becomes visible, fireworks start with a one-time sound, and clicking
 * btnNext loads "BusShine".
 */
using UnityEngine;

public class Washroom : MonoBehaviour {
	public GameObject[] controls;
    public Sprite Bus_sprite;
    public GameObject firework;
	private float fireworktime;
	/// <summary>
	/// ifSuccess becomes 1 at the first firework, so the firework sound plays only once.
	/// </summary>
	private int intControl, intPlast, ifSuccess;
	AudioSource[] sounds;
	AudioSource fireworkSound, selectionSound, successSound;
	
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetString("Bus").Equals("2"))
        {
            GameObject.Find("Bus").GetComponent<SpriteRenderer>().sprite = Bus_sprite;
        }
        intControl = 0;
		intPlast = 0;
		fireworktime = 0;
		ifSuccess = 0;
		sounds = GetComponents<AudioSource>();
		// Relies on component order: the first AudioSource is the firework sound and the second is
		// the selection sound, so at least two are needed.
		fireworkSound = sounds[0];
		selectionSound = sounds[1];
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
				if(hit.transform.name.Equals("btn-blower") && intControl == 0)
				{
					selectionSound.Play();
					Destroy(hit.transform.gameObject);
					GameObject.Find("bloweranim").renderer.enabled = false;

					// Destroy is deferred to the end of the frame, so the button's position is
					// still readable here for placing the tool.
					Instantiate(controls[0], hit.transform.position, Quaternion.identity);
					intControl = 1;
				}
				
				if(hit.transform.name.Equals("btn-tyreduster") && intControl == 1)
				{
					selectionSound.Play();
					Destroy(hit.transform.gameObject);
					GameObject.Find("tyredusterAnim").renderer.enabled = false;
					
					Instantiate(controls[1], hit.transform.position, Quaternion.identity);
					intControl = 2;
				}
				
				if(hit.transform.name.Equals("btn-soap") && intControl == 2)
				{
					selectionSound.Play();
					Destroy(hit.transform.gameObject);
					GameObject.Find("soapAnim").renderer.enabled = false;
					
					Instantiate(controls[2], hit.transform.position, Quaternion.identity);
					intControl = 3;
				}
				
				if(hit.transform.name.Equals("btn-shower") && intControl == 3)
				{
					selectionSound.Play();
					Destroy(hit.transform.gameObject);
					GameObject.Find("showerAnim").renderer.enabled = false;

					// The shower is placed at its prefab's own position, not at the button's.
					Instantiate(controls[3], controls[3].transform.position, Quaternion.identity);
					intControl = 4;
					// Resets the drop count and sets the dirt stage to 10 for selfDestruct, which
					// shows lower stages as drops land.
					PlayerPrefs.SetInt("drops", 0);
					PlayerPrefs.SetInt("Jhag", 10);
				}

				if(hit.transform.name.Equals("btn-towel") && intControl == 4)
				{
					selectionSound.Play();
					Destroy(hit.transform.gameObject);
					GameObject.Find("towelAnim").renderer.enabled = false;
					
					Instantiate(controls[4], hit.transform.position, Quaternion.identity);
					intControl = 5;
				}

				if(hit.transform.name.Equals("btnNext")) {
					Application.LoadLevel ("BusShine");
				}
				
			}
			
		}

		if(GameObject.Find("btnNext").renderer.enabled) {
			fireworktime+=Time.deltaTime;
			if(fireworktime>1){
				if(ifSuccess == 0) {
					fireworkSound.Play();
					ifSuccess = 1;
				}
				Vector3 fireworkPos = Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(0,Screen.width),Random.Range(0,Screen.height), Camera.main.farClipPlane/2f ) );
				Instantiate(firework, fireworkPos, Quaternion.identity);
				firework.renderer.sortingLayerName = "controls";//controls over all
				fireworktime = 0;
			}
		}
	}
}
