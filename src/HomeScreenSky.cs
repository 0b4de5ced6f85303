/*
 * Scrolls its object left by speed world units per second.
 */
using UnityEngine;

public class HomeScreenSky : MonoBehaviour {

	public float speed;
	
	private void Update () {
		transform.position -= Vector3.right * speed * Time.deltaTime;
	}
}
