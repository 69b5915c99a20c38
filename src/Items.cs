/*
 * Manages the player's held item from number-key input and applies its effect each frame. Update
 * first selects an item into the static activeItem. A switch on that item then shows the matching
 * child model under Equipment, fires the taser or throws a firecracker on a left click, or applies
 * a consumable to Player_Stats.State. Ammo counts, activeItem and armed are static so other
 * scripts can read them, and Start resets them when an instance starts. A thrown firecracker keeps
 * reporting noise to SoundTracker.tracker through a self-rescheduling Invoke until it is
 * destroyed.
 */
using UnityEngine;
  public class Items : MonoBehaviour
  {
    public GameObject firec;
    public enum items {nothing, taser, firecracker, flashlight, bandage, antidote, water, key}
    private GameObject fc ;
    public static int taserAmmo = 3;
    public static int firec_ammo = 3;
    private Sounds sounds;
    /// <summary>
    /// True only while the taser is selected; PlayerUItext reads it to choose between the crosshair
    /// and the centre dot.
    /// </summary>
    public static bool armed = false;
    public static items activeItem = items.nothing;
    /// <summary>
    /// Item to return to after a one-shot consumable (keys 4 to 6) has been applied.
    /// </summary>
    private items previousItem;
    /// <summary>
    /// Firecracker timer counted in steps of 100; zero means no firecracker is live, which is what
    /// allows another throw.
    /// </summary>
    public float ms = 0;
    void Start()
    {
        this.sounds = GameObject.FindGameObjectWithTag("AudioPlayer").GetComponent<Sounds>();
        taserAmmo = 3;
        firec_ammo = 3;
        Items.activeItem = items.nothing;
    }
    /// <summary>
    /// Runs every 0.1 s through Invoke, and each tick adds a sound of radius 30 at the
    /// firecracker's position so enemies can be drawn to it. ms rises by 100 per tick, so the 45th
    /// tick reaches 4500, destroys the object and resets ms to 0, about 4.5 s after the throw.
    /// </summary>
    void update_firec() {
      SoundTracker.tracker.add_sound(this.fc.transform.position.x, this.fc.transform.position.z, 30f);
      this.ms += 100f;
      if (this.ms == 4500) {
        Destroy(this.fc);
        this.ms = 0;
        return;
      }
      this.Invoke("update_firec",0.1f);
    }
    void throw_firec() {
      // Ammo is spent before the throw, and reaching zero deselects the item, but this last
      // firecracker is still thrown.
      firec_ammo--;
      if (firec_ammo <= 0) {
        Items.activeItem = items.nothing;
      }
      // Aim is the camera's forward tilted 0.3 upward; the spawn point is 2 units along it from
      // this object, and the same vector times 1000 is the launch force.
      Vector3 bulletDirection = GameObject.FindGameObjectWithTag("FPScam").transform.forward + new Vector3(0,0.3f, 0); 
      this.fc = (GameObject) Instantiate(
          this.firec, 
          this.transform.position+bulletDirection*2, 
          transform.rotation);
      this.fc.GetComponent<Rigidbody>().AddForce(bulletDirection*1000);
      this.sounds.firecrack();
      this.ms = 0;
      // Resetting ms and then calling update_firec directly starts the tick chain at once, so the
      // first noise lands in the same frame as the throw.
      this.update_firec();
    }

    /// <summary>
    /// Stuns an EasyEnemy only if one is on the object the camera's forward ray hits first; ammo is
    /// spent whether or not anything is hit, and reaching zero deselects the taser.
    /// </summary>
    void shootTaser() {
      this.sounds.tase();
      GameObject gun = GameObject.FindGameObjectWithTag("FPScam");
      RaycastHit hit;
      if (Physics.Raycast(gun.transform.position, gun.transform.forward, out hit))
      {
        EasyEnemy en = hit.transform.GetComponent<EasyEnemy>();
        if (en != null) {
          en.stun();
        }
      }
      taserAmmo--;
      if (taserAmmo <= 0) {
        Items.activeItem = items.nothing;
      }
    }
    // Update is called once per frame
    void Update()
    {
      // Only one key is handled per frame, and the taser or firecracker can be selected only while
      // its ammo is above zero.
      if (Input.GetKeyDown("1") && Items.taserAmmo > 0)
      {
        Items.activeItem = items.taser;
      }
      else if (Input.GetKeyDown("2"))
      {
        Items.activeItem = items.flashlight;
      }
      else if (Input.GetKeyDown("3") && firec_ammo > 0)
      {
        Items.activeItem = items.firecracker;
      }
      else if (Input.GetKeyDown("4")){
        // Consumables remember the current item so that their case below can switch back to it in
        // the same frame.
        this.previousItem = Items.activeItem;
        Items.activeItem = items.bandage;
      }
      else if (Input.GetKeyDown("5")){
        this.previousItem = Items.activeItem;
        Items.activeItem = items.antidote;
      }
      else if (Input.GetKeyDown("6")){
        this.previousItem = Items.activeItem;
        Items.activeItem = items.water;
      }
      // Each case sets the visibility of every Equipment child on every frame, so switching items
      // needs no separate cleanup.
      switch (Items.activeItem) {
        case items.nothing:
          Items.armed = false;
          transform.Find("Camera").Find("Spotlight").gameObject.SetActive(false);
          transform.Find("Equipment").Find("Flashlight").gameObject.SetActive(false);        
          transform.Find("Equipment").Find("TaserGun").gameObject.SetActive(false);        
          transform.Find("Equipment").Find("Firecracker").gameObject.SetActive(false);        
        break;

        case items.taser:
          Items.armed = true;
          if (Input.GetKeyDown(KeyCode.Mouse0) && Items.taserAmmo > 0) {
            this.shootTaser();
          }
          transform.Find("Camera").Find("Spotlight").gameObject.SetActive(false);
          transform.Find("Equipment").Find("Flashlight").gameObject.SetActive(false);        
          transform.Find("Equipment").Find("TaserGun").gameObject.SetActive(true);        
          transform.Find("Equipment").Find("Firecracker").gameObject.SetActive(false);        
        break;

        case items.firecracker:
          Items.armed = false;
          // Requiring ms == 0 allows a new throw only after the previous firecracker has been
          // destroyed.
          if (Input.GetKeyDown(KeyCode.Mouse0) && 
              Items.firec_ammo > 0 && this.ms == 0) {
            this.throw_firec();
          }
          transform.Find("Camera").Find("Spotlight").gameObject.SetActive(false);
          transform.Find("Equipment").Find("Flashlight").gameObject.SetActive(false);        
          transform.Find("Equipment").Find("TaserGun").gameObject.SetActive(false);        
          transform.Find("Equipment").Find("Firecracker").gameObject.SetActive(true);        
        break;

        case items.flashlight:
          Items.armed = false;
          transform.Find("Equipment").Find("Flashlight").gameObject.SetActive(true);        
          transform.Find("Equipment").Find("TaserGun").gameObject.SetActive(false);        
          transform.Find("Equipment").Find("Firecracker").gameObject.SetActive(false);        
          // The spotlight is lit only while the left mouse button is held: it turns on at press
          // and off at release.
          if (Input.GetKeyDown(KeyCode.Mouse0)){
            transform.Find("Camera").Find("Spotlight").gameObject.SetActive(true);
          }
          if (Input.GetKeyUp(KeyCode.Mouse0)){
            transform.Find("Camera").Find("Spotlight").gameObject.SetActive(false);
          }
        break;

        // Consumables act within one frame: they clear the matching status and its counter if it
        // is set, then restore previousItem, so the item never stays selected.
        case items.bandage:
          if (Player_Stats.State.bleeding) {
            Player_Stats.State.bleeding = false;
            Player_Stats.State.bleedCount = 0;
          }
          Items.activeItem = previousItem;
        break;

        case items.antidote:
          if (Player_Stats.State.poisoned) {
            Player_Stats.State.poisoned = false;
            Player_Stats.State.poisonCount = 0;
          }
          Items.activeItem = previousItem;
        break;

        case items.water:
          if (Player_Stats.State.terrified) {
            Player_Stats.State.terrified = false;
            Player_Stats.State.terrorCount = 0;
          }
          Items.activeItem = previousItem;
        break;

        case items.key:
        break;
      }
    }
  }
