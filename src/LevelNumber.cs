using UnityEngine;

public class LevelNumber : MonoBehaviour {
    public GameObject levelNumber;
    public TextMesh levelText;
    private float speed;
	// Use this for initialization
	void Start () {
        speed = 0.01f;
	}
	
	// Update is called once per frame
	void Update () {
        levelText.text = Application.loadedLevelName;
        // Runs every frame, so hide is scheduled again each frame; the object is first hidden
        // three seconds after the first frame.
        Invoke("hide",3);
	}

    void  hide(){
        levelNumber.SetActive(false);
    }
}
