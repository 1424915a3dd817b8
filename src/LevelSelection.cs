/*
 * Runs the level selection screen: it unlocks the first LevelOpen level buttons, and a click on
 * one loads the scene named after its collider. A click on the back button, or Escape on Android,
 * goes to scene 0.
 */
using UnityEngine;
public class LevelSelection : MonoBehaviour {
    public bool check;
    public GameObject backBtn;
    public GameObject loading;
    string levelName;
    RaycastHit hit;
    public GameObject[] levels;
    [Range(0,10)]   
    public int levelOpen;
    public AudioClip bsound;
	// Use this for initialization
	void Awake () {
		MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
		Debug.Log(PlayerPrefs.GetInt("LevelOpen"));
        // Normalizes the stored mark: an unset key reads 0 and becomes 1, so the first level is
        // open, and 6 is lowered to 5.
        if(PlayerPrefs.GetInt("LevelOpen") == 0){
            PlayerPrefs.SetInt("LevelOpen",1);
        }
        if(PlayerPrefs.GetInt("LevelOpen") == 6){
            PlayerPrefs.SetInt("LevelOpen",5);
        }
        levelOpen = PlayerPrefs.GetInt("LevelOpen");
	}
    void Start () {
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
    }
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.Escape)&& Application.platform == RuntimePlatform.Android){
            Application.LoadLevel(0);
            }
        
        // Runs each frame; for levelOpen 3, levels 0 to 2 get their colliders enabled and their
        // sprites hidden.
        for(int i = 0; i < levelOpen;i++){
            levels[i].GetComponent<BoxCollider>().enabled = true;
            levels[i].GetComponent<SpriteRenderer>().enabled = false;
        }
        check =Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
        if(check && Input.GetMouseButtonDown(0)){
            GetComponent<AudioSource>().PlayOneShot(bsound);
            if(hit.collider != null && hit.collider.gameObject != backBtn){
               levelName = hit.collider.name;
               loading.SetActive(true);
                Application.LoadLevel(hit.collider.name);
            }
            else{
				GetComponent<AudioSource>().PlayOneShot(bsound);
                Application.LoadLevel(0);
            }
        }
	}

    void LevelLoad(){
        Application.LoadLevel(levelName);
    }
}
