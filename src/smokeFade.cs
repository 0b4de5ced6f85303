using UnityEngine;

//DRAW SMOKE EFFECT BEHIND PLANE
public class smokeFade : MonoBehaviour {
	private Color colorStart;
	private Color colorEnd;
	private float t = 0;
	private float duration = 1;

	void Start () {
		// Reading renderer.material gives this object its own material copy, so each puff fades
		// independently.
		colorStart = renderer.material.color;
		colorEnd = new Color (colorStart.r, colorStart.g, colorStart.b, 0);
	}

	void Update () {
		// Alpha goes from its start value to 0 over duration (1 s), then the puff destroys itself.
		if (t <= duration) {
			t += Time.deltaTime; // incrementing over time
			renderer.material.color = Color.Lerp (colorStart, colorEnd, t / duration); // fading color over 1 sec.
		} else {
			Destroy (gameObject);
		}
	}
}
