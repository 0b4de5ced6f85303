using UnityEngine;

// START MOVING THE BACKGROUND WHEN THE SCENE STARTS, ACCELERATED 
public class SkyMover : MonoBehaviour {
  //SPEED
  public float speed;
  private float realSpeed;
  //MOVEMENT FLAG
  public static bool move;
	
	void Start () {
		realSpeed = 0;
	}
   //EACH FRAME SUM THE RESULT TO THE CURRENT POSITION
   void Update () {
   		// Speed ramps up by 0.2 per second until it reaches speed. move is static and cleared when
   		// the plane dies.
   		if(realSpeed<speed){ realSpeed += Time.deltaTime/5; }
   		if(move) { transform.position = transform.position + Vector3.right * realSpeed * Time.deltaTime; }
   }
}
