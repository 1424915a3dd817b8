/*
 * Moves this object toward Target at 0.4 units per second without overshooting, and copies
 * Target's rotation every frame.
 */
using UnityEngine;

public class Movement1 : MonoBehaviour {
    public Transform Target;
	// Use this for initialization
	void Start () {
	
	}
	void Update () {

			transform.position = Vector3.MoveTowards (transform.position, Target.position, 0.4f * Time.deltaTime);
            transform.rotation = Target.transform.rotation;

	}
}
