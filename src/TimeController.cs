using UnityEngine;

/// <summary>
/// The level's time limit, on the Main Camera. While enabled and not paused it counts seconds down
/// in scaled time, and at zero it opens the time's-up dialog once.
/// </summary>
public class TimeController : MonoBehaviour {
	public static bool isGamePaused;
	public float seconds = 120;

	// Update is called once per frame
	void Update () {
		if(!isGamePaused && seconds > 0){
			seconds -= Time.deltaTime;
			if(seconds <= 0)
				GameObject.FindWithTag("Plane").GetComponent<GameDialogs>().Dia_TimesUp();
		}
	}
}
