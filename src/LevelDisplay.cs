/*
 * Shows the assigned sprite on this object's SpriteRenderer, then destroys the object one second
 * later.
 */
using UnityEngine;

public class LevelDisplay : MonoBehaviour {
    public Sprite spr;
	// Use this for initialization
	void Start () {
       GetComponent<SpriteRenderer>().sprite = spr;
       Dell(); 
	}
    public void Dell(){
        Destroy(this.gameObject,1f);
    }
}
