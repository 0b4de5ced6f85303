/*
 * Recycles background pieces: any collider entering this trigger jumps ahead three widths of its
 * tagged kind, and stalactites also get a random height between GameManager's bounds.
 */
using UnityEngine;

public class BGLooper : MonoBehaviour {
	private float numBGPanels = 3f;
	float widthOfGround = 8.08f, widthOfSky = 7.97f, widthOfStalactite = 8f;

	void OnTriggerEnter2D (Collider2D collider){
		float widthOfBGObject;
		if (collider.tag == "Ground") {
			widthOfBGObject = widthOfGround;
		} else if (collider.tag == "Sky") {
			widthOfBGObject = widthOfSky;
		} else{
			widthOfBGObject = widthOfStalactite;
		}
		Vector3 pos = collider.transform.position;
		// Example: a ground panel at x = 0 moves to 0 + 8.08 × 3 = 24.24.
		pos.x += widthOfBGObject * numBGPanels;
		if (collider.tag == "Stalactite") {
			pos.y = Random.Range (GameManager.stalactiteMin, GameManager.stalactiteMax);
		}
		collider.transform.position = pos;
	} 
}
