/*
 * Plays a scripted camera intro at scene start: scene 0 runs MainMenu and ends by showing the play
 * button, scenes past 1 run mission_sprite and end by opening the mission panel, and scene 1 runs
 * neither. Both coroutines disable the timer, narrow the field of view, hide the controls, start
 * the train at speed 10, turn the camera in three steps two seconds apart, then brake the train to
 * a stop.
 */
using UnityEngine;
using System.Collections;

public class MissionStatement : MonoBehaviour {
    public GameObject controls;
    public GameObject mission;
    public GameObject train;
    public GameObject play;
    public GameObject fb,more;
    RaycastHit hit;
	// Use this for initialization
	void Start () {
        if(Application.loadedLevel != 0 && Application.loadedLevel != 1){
		    StartCoroutine("mission_sprite");
        }
        else if(Application.loadedLevel == 0){
            StartCoroutine("MainMenu");
        }
	}
	void Update(){
        // A click on play, shown at the end of the main menu's intro, opens level selection.
        if(Application.loadedLevel == 0 && Input.GetMouseButtonDown(0) && Physics.Raycast(GameObject.FindWithTag("uicamera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == play){
            Application.LoadLevel(1);
        }
	}
    IEnumerator MainMenu(){
    yield return new WaitForSeconds(0);
         Debug.Log("Main Menu");
         GetComponent<TimeController>().enabled = false;
         GetComponent<Camera>().fieldOfView = 50;
         controls.SetActive (false);
         train.GetComponent<PlaneControl>().speed = 10;
		 train.GetComponent<PlaneControl>().isStart = true;
         yield return new WaitForSeconds(2);
         Debug.Log("50 Degree Angle");
         // Rotate takes the angle as its second argument, so each call turns the camera at once;
         // the three turns sum to 180 - 60 + 240 = 360 degrees.
         transform.Rotate(Vector3.up * Time.deltaTime, 180);
         yield return new WaitForSeconds(2);
         transform.Rotate(Vector3.up * Time.deltaTime, -60);
         yield return new WaitForSeconds(2);
         transform.Rotate(Vector3.up * Time.deltaTime, 240);
        
        // SetTar1 is sent to the components on this object and on its parents.
        SendMessageUpwards("SetTar1");
         train.GetComponent<PlaneControl>().isBreak = true;
         // The loop has no yield, so the speed is brought down to 0 or below within this one
         // frame; from 10 that takes ten steps.
         while(train.GetComponent<PlaneControl>().speed > 0){
            Debug.Log("Speed decrease");
            train.GetComponent<PlaneControl>().speed -= 1;
        }
        play.SetActive(true);
    }

    IEnumerator mission_sprite(){
        yield return new WaitForSeconds(0);
		GetComponent<TimeController>().enabled = false;
		GetComponent<Camera>().fieldOfView = 50;
        controls.SetActive (false);
        train.GetComponent<PlaneControl>().speed = 10;
        train.GetComponent<PlaneControl>().isStart = true;
		yield return new WaitForSeconds(2);
		Debug.Log("50 Degree Angle");
		transform.Rotate(Vector3.up * Time.deltaTime, 180);
		yield return new WaitForSeconds(2);
		transform.Rotate(Vector3.up * Time.deltaTime, -60);
		yield return new WaitForSeconds(2);
		transform.Rotate(Vector3.up * Time.deltaTime, 240);

        
        SendMessageUpwards("SetTar1");
        train.GetComponent<PlaneControl>().isBreak = true;
        while(train.GetComponent<PlaneControl>().speed > 0){
            Debug.Log("Speed decrease");
            train.GetComponent<PlaneControl>().speed -= 1;
        }
        // In every scene except 6, the persons are shown, moving and animated, for eight seconds
        // and then hidden again before the mission appears.
        if(Application.loadedLevel != 6){
            for(int i = 0;i<train.GetComponent<PlaneControl>().persons.Length;i++ ){
				train.GetComponent<PlaneControl>().persons[i].SetActive(true);
				train.GetComponent<PlaneControl>().persons[i].GetComponent<Movement1>().enabled=true;
				train.GetComponent<PlaneControl>().persons[i].GetComponent<Animator>().enabled=true;
			}
			Debug.Log("Persons visible");
            yield return new WaitForSeconds(8);
            for(int i = 0;i<train.GetComponent<PlaneControl>().persons.Length;i++ ){
				train.GetComponent<PlaneControl>().persons[i].SetActive(false);
			}

        }
        yield return new WaitForSeconds(0.7f);
        // Opens the mission briefing with Missions enabled and isMissionTyping false; the play
        // click in GameDialogs later reverses both.
        mission.SetActive(true);
        GameObject.FindWithTag("uicamera").GetComponent<Missions>().enabled = true;
        GameObject.FindWithTag("uicamera").GetComponent<Missions>().isMissionTyping = false;
        
    }
}
