/*
 * Moves any collider entering this trigger forward by three 18.15-unit panels, 54.45 units, so
 * home-screen backgrounds loop.
 */
using UnityEngine;

public class BGLooperHomeScreen : MonoBehaviour {
	private float numBGPanels = 3f;
	float widthOfBGObject = 18.15f;

	void OnTriggerEnter2D (Collider2D collider){
		Vector3 pos = collider.transform.position;
		pos.x += widthOfBGObject * numBGPanels;
		collider.transform.position = pos;
	} 
}
