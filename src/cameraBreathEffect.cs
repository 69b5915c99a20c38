/*
 * Lowers this object by crouchLowering when the Movement on the same object starts crouching, and
 * raises it back once crouching ends; lowered makes each shift happen only once per transition.
 */
using UnityEngine;

public class CameraBreathEffect : MonoBehaviour
{
    private bool lowered = false;
    public float crouchLowering = 0.5f;
    // Update is called once per frame
    void Update()
    {
      if (GetComponent<Movement>().crouching && lowered == false) {
        this.transform.Translate(0, -crouchLowering, 0);
        lowered = true;
      }
      else if (GetComponent<Movement>().crouching == false && lowered == true) {
        this.transform.Translate(0, crouchLowering, 0);
        lowered = false;
      }
      else {
        this.transform.Translate(0,0,0);
      }
    }
}
