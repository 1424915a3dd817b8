using UnityEngine;

/// <summary>
/// On the UI camera. While enabled and not isMissionTyping, it types the level's mission statement
/// into its TextMesh, a letter at a time.
/// </summary>
public class Missions : MonoBehaviour {
	public string statement;
	public TextMesh missionText;
	public bool isMissionTyping;
	private float timer;
	private int letters;

	// Update is called once per frame
	void Update () {
		if(!isMissionTyping && letters < statement.Length){
			// One letter every 0.05 seconds of scaled time.
			timer += Time.deltaTime;
			if(timer >= 0.05f){
				timer = 0;
				letters++;
				missionText.text = statement.Substring(0, letters);
			}
		}
	}
}
