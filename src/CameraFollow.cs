using UnityEngine;

/// <summary>
/// On the Main Camera: keeps it at the view point chosen by the SetTar1 to SetTar6 messages. The
/// camera's rotation is left to the scripts that turn it.
/// </summary>
public class CameraFollow : MonoBehaviour {
	public Transform[] targets;
	private Transform target;

	// Update is called once per frame
	void Update () {
		if(target)
			transform.position = target.position;
	}

	void SetTar1 () { target = targets[0]; }
	void SetTar2 () { target = targets[1]; }
	void SetTar3 () { target = targets[2]; }
	void SetTar4 () { target = targets[3]; }
	void SetTar5 () { target = targets[4]; }
	void SetTar6 () { target = targets[5]; }
}
