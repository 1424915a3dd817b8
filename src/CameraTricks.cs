using UnityEngine;
using System.Collections;


/// <summary>
/// Runs a one-second coroutine that only logs; the wait uses scaled time.
/// </summary>
public class CameraTricks : MonoBehaviour {
	public GameObject camera;
	public GameObject[] persons;
	// Use this for initialization
	void Start () {
		StartCoroutine("fun");
	}
	
	// Update is called once per frame
	void Update () {

	}

	IEnumerator fun(){
		yield return new WaitForSeconds(1);
		Debug.Log("Camera");
	}
}
