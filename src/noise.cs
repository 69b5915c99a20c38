using UnityEngine;

public class Noise : MonoBehaviour
{

  public int noise;

  Movement movement;

  public int sprintingNoise = 25;
  public int walkingNoise = 10;
  public int crouchingNoise = 5;
  public int defaultNoise = 2;

  // Start is called before the first frame update
  void Start()
  {
    movement = GetComponent<Movement>();
  }

  // Update is called once per frame
  void Update()
  {
    // Priority is sprinting, walking, crouching, idle. Because walking is checked first, moving
    // while crouched reports walking noise.
    if (movement.sprinting) {
      noise = sprintingNoise;
    }
    else if (movement.walking) {
      noise = walkingNoise;
    }
    else if (movement.crouching) {
      noise = crouchingNoise;
    }
    else {
      noise = defaultNoise;
    }
  }
}
