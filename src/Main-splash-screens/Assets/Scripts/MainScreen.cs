/*
 * Title screen: a click on btnPlay shows the pressed image, loads "BusSelection" and plays the
 * first AudioSource on this object.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class MainScreen : MonoBehaviour {

    public GameObject btnPressed;
    private BannerView bannerView;
    private InterstitialAd interstitial;
    AudioSource[] sounds;
    AudioSource nextSound;

	// Use this for initialization
	void Start () {
        sounds = GetComponents<AudioSource>();
        // Uses the first AudioSource found; Start throws if the object has none.
        nextSound = sounds[0];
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
                
                // Raycasting with a zero direction just tests which 2D collider lies under the
                // click point.
                if (hit.transform.name.Equals("btnPlay"))
                {
					GameObject.Find("play-pressed").renderer.enabled = true;
                    Application.LoadLevel("BusSelection");
                    nextSound.Play();
                }
            

            } 

        }

    }
}
