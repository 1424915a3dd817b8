/*
 * Runs the in-level dialogs: the result panels (success, failed, time up, game over) freeze time
 * with Time.timeScale 0, hide the vehicle controls and show an interstitial ad. Update turns
 * clicks into actions by raycasting from hdCamera and matching the hit collider's name against
 * restart, main, next, resume and play. Each way out of a frozen state sets timeScale back to 1,
 * since the value is global and stays at 0 across a scene load.
 */
using UnityEngine;
using System.Collections;

public class GameDialogs : MonoBehaviour {
	public GameObject success;
	public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;
	public GameObject paused;
    public GameObject mission;
    public GameObject controls;
    public GameObject train;

    private Ray ray;
    private RaycastHit hit;
    public Camera hdCamera;
	public GameObject btn_Paused;
    private static bool ads = true;
	void Awake () 
	{
        // The banner stays hidden during play; Dia_Paused shows it and Btn_Resume hides it again.
        MoPubAds.hideBanner();
        // load interstitial when game scene starts.
        MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
	}
	

	void Start () {
		// Resets the global time scale, which a result or pause dialog in the previous scene may
		// have left at 0.
		Time.timeScale = 1f;
		btn_Paused = GameObject.Find("excavatorcontrollers/pause");

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)&& Application.platform == RuntimePlatform.Android){

			// Escape pauses only while the controls are visible, so it does nothing when a dialog
			// is already open.
			if(controls.activeSelf ){
                Time.timeScale = 0;
				paused.SetActive(true);
                controls.SetActive(false);
			
			}
			
		}
		// GetMouseButton is true on every frame the button is held, so a hit is acted on in each
		// of those frames.
		if (Input.GetMouseButton (0)) 
        {
                ray = hdCamera.ScreenPointToRay(Input.mousePosition);                   
                if (Physics.Raycast(ray, out hit))
                 {
                    if(hit.collider.name== "restart"){
                                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
                                if(ads)
                                        ads = false;
                                else
                                        ads = true;
                        Debug.Log("Restart");
                        Time.timeScale=1;
                        Application.LoadLevel(Application.loadedLevel);
                    }
                    if(hit.collider.name== "main"){
                        Debug.Log("main");
                        Time.timeScale=1;
                        Application.LoadLevel(0);
                    }
                    if(hit.collider.name== "next"){
                        Debug.Log("next");
                        Time.timeScale=1;
                        Application.LoadLevel(Application.loadedLevel+1);
                    }
                    if(hit.collider.name== "resume"){
                        Time.timeScale=1;
                        Btn_Resume();
                    }

                    if(hit.collider.name == "play"){
                        mission.SetActive(false);
                        DisableVehControls(true);
                            // Starting play hands over from the mission briefing: the timer runs,
                            // the Missions script stops and is flagged as typing, and two seconds
                            // later the Plane collider is enabled.
                            GameObject.Find("Main Camera").GetComponent<TimeController>().enabled = true;
                        GameObject.FindWithTag("uicamera").GetComponent<Missions>().enabled = false;
                        GameObject.FindWithTag("uicamera").GetComponent<Missions>().isMissionTyping = true;
                        StartCoroutine("enableTrainControls");

                    }
                 }                            
        }

        
	}
    public void ShowAdd(){
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
    }
    IEnumerator enableTrainControls(){
        yield return new WaitForSeconds(2);
		GameObject.FindWithTag("Plane").GetComponent<BoxCollider>().enabled = true;
    }
    public void Dia_Success(){
        success.SetActive(true);
        Time.timeScale = 0f;
        DisableVehControls(false);
		ShowAdd();
		if(Application.platform == RuntimePlatform.Android)
			Debug.Log("*** Chartboost Interstitial() Called  ");
		// Raises the unlocked-level mark to this scene's build index and never lowers it; for
		// example, winning scene 3 with LevelOpen 2 stores 3.
		if(PlayerPrefs.GetInt("LevelOpen")<Application.loadedLevel){
			PlayerPrefs.SetInt("LevelOpen", Application.loadedLevel);
		}

    }
    public void Dia_Failed(){
			
			if(Application.platform == RuntimePlatform.Android)
				Debug.Log("*** Chartboost Interstitial() Called  ");
			
			Time.timeScale = 0f;
			failed.SetActive(true);
			DisableVehControls(false);
			ShowAdd();

    }

    /// <summary>
    /// Sets timeScale to 0 whatever a is; a only decides whether the pause panel or the controls
    /// are shown.
    /// </summary>
    public void Dia_Paused(bool a){
        MoPubAds.showBanner();
        Time.timeScale = 0f;
        paused.SetActive(a);
        DisableVehControls(!a);

    }
    public void Dia_GameOver(){
        Time.timeScale = 0f;
        gameover.SetActive(true);
        DisableVehControls(false);
		ShowAdd();
    }
    public void Dia_TimesUp(){
        Time.timeScale = 0f;
        timesup.SetActive(true);
        DisableVehControls(false);
		ShowAdd();
    }
    public void DisableVehControls(bool a){
        controls.SetActive (a);
    }
    public void Btn_Main(){
        Application.LoadLevel(0);
    }
    public void Btn_Restart(){
        Application.LoadLevel(Application.loadedLevel);

    }
    public void Btn_Next(){
        Application.LoadLevel(Application.loadedLevel+1);
    }
    /// <summary>
    /// Undoes the pause: hides the banner and the pause panel, restores the controls, clears
    /// TimeController's pause flag and restarts time.
    /// </summary>
    public void Btn_Resume(){ //Resume
		MoPubAds.hideBanner();
        paused.SetActive(false);
        controls.SetActive(true);
        TimeController.isGamePaused = false;
        Time.timeScale = 1f;
    }
}
