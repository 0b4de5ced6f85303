/*
 * Keeps a static score and high score. AddPoint adds at most one point per 0.3-second window,
 * which Update's timer reopens, and sets newHighScore once the high score is passed. The high
 * score is loaded from PlayerPrefs and saved back to it.
 */
using UnityEngine;

public class Score : MonoBehaviour {


	//SCORE
	public static int score;
	//HIGH SCORE
	public static int highScore;
	//NEW SCORE FLAG => HIGH SCORE
	public static bool newHighScore;
	
	private static bool add = true;
	private float delay;
	
	//ADD POINT FUNCTION
	public static void AddPoint () {
		if (add) {
			score++;
			add = false;
		}
		if (score > highScore) {
			highScore = score;
			newHighScore = true;
		} 
	}
	
	void Start () {
		score = 0;
		delay = 0.3f;
		highScore = PlayerPrefs.GetInt ("highScore", 0);
	}
	
	void OnDestroy () {
		PlayerPrefs.SetInt ("highScore", highScore);
	}
	
	void Update(){
		guiText.text = "" + score;
		
		delay -= Time.deltaTime;
		if (delay <= 0) {
			add=true;
			delay=0.3f;
		}
	}
}
