using UnityEngine;

// THE HOLE BETWEEN THE MOUNTAINS. HORIZONTAL POINT THAT THE PLANE MUST CROSS, ADDING THEN ONE POINT TO THE SCORE
public class ScorePoint : MonoBehaviour {
  //MAKE SURE THERE IS PLANE'S COLLISION BOX CROSSING THIS STATIC POINT, THEN ADD POINTS
  void OnTriggerExit2D(Collider2D collider) {
    //CHECK IF COLLIDER IS THE PLANE
    if (collider.tag == "Player") {
      // Expects every Player-tagged collider to carry PlaneMovement. A point counts only on exit
      // while the plane is alive.
      PlaneMovement planeScript = collider.transform.GetComponent<PlaneMovement>();

      //IF THE PLANE IS STILL ALIVE, CALL THE ADD POINT FCT
      if (!planeScript.dead)
        GameManager.AddPoint();
    }
  }
}
