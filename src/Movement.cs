/*
 * Drives first-person movement and looking for a CharacterController each frame. Update first
 * adjusts speed from the sprint and crouch keys. It then turns the body by mouse X, pitches the
 * camera by mouse Y within limits set by viewRange, and moves along the body's facing. Pitch past
 * a wider range calls sounds.neckbreak once and sets dead.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{

  CharacterController player;

	Sounds sounds;

  public GameObject camera;

  public float viewRange = 60f;
    public float speed = 5.0f;
    public float sensitivity;

    float rX; float rY;
    float moveFB; float moveLR;

    public bool sprinting;
    public bool crouching;
		public bool walking;

		public bool dead;

    // Start is called before the first frame update
    void Start()
    {
      this.sensitivity = PlayerPrefs.GetFloat("sensitivity");
      player = GetComponent<CharacterController>();
			this.sounds = GameObject.FindGameObjectWithTag("AudioPlayer").GetComponent<Sounds>();

			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
      checkStates();

      moveFB = Input.GetAxis("Vertical") * speed;
      moveLR = Input.GetAxis("Horizontal") * speed;
			this.walking = (moveFB != 0 || moveLR != 0);
      Vector3 movement = new Vector3(moveLR, 0, moveFB);

      rX = Input.GetAxis("Mouse X") * sensitivity;
      rY = Input.GetAxis("Mouse Y") * sensitivity;

      float pitch = camera.transform.localEulerAngles.x;
      // localEulerAngles.x runs from 0 to 360, with upward looks near 360. With viewRange 60,
      // pitch 120 to 300 allows only rY < 0, which turns back toward 300, and pitch 60 to 120
      // allows only rY > 0, which turns back toward 60; elsewhere pitch moves freely.
      if ((360 - viewRange*2)/2 <= pitch && pitch <= (360 - viewRange)) {
        if (rY < 0) {camera.transform.Rotate(-rY, 0, 0);}
      }
      else if (viewRange <= pitch && pitch <= (360 - viewRange*2)/2) {
        if (rY > 0) {camera.transform.Rotate(-rY, 0, 0);}
      }
      else {
        camera.transform.Rotate(-rY, 0, 0);
      }

      // With viewRange 60 this fires for pitch 65 to 250.
      if (viewRange+5 <= pitch && pitch <= (360 - viewRange*2)+10 && !dead) {
       this.sounds.neckbreak();
       dead = true;
      }

      
      transform.Rotate(0, rX, 0);
      movement = transform.rotation * movement;
      player.Move(movement * Time.deltaTime); 

    }

    /// <summary>
    /// Speed changes are relative, so each key-down must be matched by its key-up. From 5, sprint
    /// gives 8, crouch gives 1, and both together give 4.
    /// </summary>
    void checkStates() {
      if (Input.GetKeyUp(KeyCode.LeftShift)) {
        speed -= 3f;
        sprinting = false;
      } 
      if (Input.GetKeyDown(KeyCode.LeftShift)) { 
        speed += 3f;
        sprinting = true;
      } 
      if (Input.GetKeyUp(KeyCode.LeftControl)) { 
        speed += 4f;
        crouching = false;
      } 
      if (Input.GetKeyDown(KeyCode.LeftControl)) {
        speed -= 4f;
        crouching = true;
      }
    }
}
