using UnityEngine;

public class MultiResGameObject : MonoBehaviour {
    public bool MultiresPosition = true;
    public bool MultiresScale = true;
	// Use this for initialization
	void Start () {
        float width = Screen.width;
        float height = Screen.height;
        float scaleX = transform.localScale.x;
        float scaleY = transform.localScale.y;

        // The factor is 480/800 times the aspect ratio. At 800x480 it is 0.6 × 1.667 = 1.0, so
        // nothing changes. At 1920x1080 it is 0.6 × 1.778 ≈ 1.07.
        float CurrentresolutionX = ((scaleX * 480) / 800) * (width / height);
        float CurrentresolutionY = ((scaleY * 800) / 480) * (width / height);

            // Only the x scale is changed; y and z are kept.
            if (MultiresScale == true)
            //set scale of object to match resolution x scale
            transform.localScale = new Vector3(CurrentresolutionX, transform.localScale.y, transform.localScale.z);

        if (MultiresPosition == true)
        {
            //set position of object to match resolution x scale
            float newPositionX = ((transform.localPosition.x * 480) / 800) * (width / height);
            transform.localPosition = new Vector3(newPositionX, transform.localPosition.y, transform.localPosition.z);
        }
	}
}
