/*
 * Each frame turns the Movement flags into a speed state. That state picks the footstep loop, the
 * per-tick oxygen drain, the breath timing limits and a noise radius, which is sent to
 * SoundTracker. Every 250 ms tick drains oxygen, adds or removes more while inhaling or exhaling,
 * and takes health once oxygen is 40 or less. Oxygen at or below 60 drives a heartbeat, and the
 * space key runs an inhale and exhale cycle through Sounds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives oxygen, health, breathing, heartbeat and noise radius each frame from the player's
/// movement and the space key. Its values are static; Start sets health, oxygen and death back for
/// each new game.
/// </summary>
public class Player_Stats : MonoBehaviour
{
    public static float Health = 100f;
	public static float Oxygen = 100f;
	public static int Heartbeat = 80;

	/// <summary>
	/// Flag and counter pairs; only dead is read or written in this class.
	/// </summary>
	public static class State
	{
		public static float bleedCount = 0;
		public static bool bleeding = false;
		public static bool limping = false;
		public static float limpCount = 0;
		public static bool poisoned = false;
		public static float poisonCount = 0;
		public static bool terrified = false;
		public static float terrorCount = 0;
		public static bool exhausted = false;
		public static float exhaustionCount = 0;
		public static bool relieved = false;
		public static float reliefCount = 0;
		public static bool dead = false;
	}

	enum wounds
	{
		bleeding,
		limping,
		poisoned,
		terrified
	}

	enum effects
	{
		death,
		exhaustion,
		relief
	}

    private Movement movement;
    private Sounds sounds;

    public float x;
    public float y;

    public static bool inhaling = false;
	public static bool exhaling = false;
	private float inc_ox_per_tick = 12;
	private float dec_ox_per_tick = 7;

    private float max_inhale;
    private float min_exhale;
	private bool inhale_pending = false;

	/// <summary>
	/// Oxygen and health change only once per 250 ms tick, not per frame.
	/// </summary>
	private float decrease_every = 250f;
	private float last_decrease;
    private float last_inhale;
    private float last_exhale;

	/// <summary>
	/// Indexed by speed state: 0 medium walk, 1 crouch, 2 sprint, as the branches in Update use
	/// them.
	/// </summary>
	private float[] oxygen_drops = {1.5f, 1f, 5.5f};
	private float[] max_inhales = {1500, 2000, 750};
	private float[] min_exhales = {1500, 1500, 400};

	/// <summary>
	/// Beats alternate a 200 ms short gap with a longer gap, giving a paired rhythm; curr_interval
	/// true means the short gap comes next.
	/// </summary>
	private float hb_small_interval = 200;
	private float hb_big_interval = 500;
	private bool curr_interval = true;
    private float hb_volume;
    private float last_interval;

    public static float NoiseRadius;
    public static float OxygenDrop;

    // Start is called before the first frame update
    void Start()
    {
        movement = GetComponent<Movement>();
        sounds = GameObject.FindGameObjectWithTag("AudioPlayer").GetComponent<Sounds>();
        Health = 100f;
        Oxygen = 100f;
        State.dead = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Both checks run before this frame's updates, so the State.dead set further down loads
        // its scene on the following frame.
        if (movement.dead) {
            SceneManager.LoadScene(3);
        }
        else if (State.dead) {
            SceneManager.LoadScene(2);
        }

        int time = (int)(Time.realtimeSinceStartup * 1000);	// Milliseconds passed since game began
        x = this.transform.position[0];
		// World z is kept as y, giving the ground-plane position passed to SoundTracker.
		y = this.transform.position[2];
        string curr_state = string.Empty;

        // Standing still leaves OxygenDrop and the breath limits as the last movement branch set
        // them; only noise depends on breathing here.
        if (!movement.walking) {
            curr_state = "slow";
            sounds.stop_footsteps();

            if (!inhaling && !exhaling) {
                NoiseRadius = 0.5f;
            }
            else {
                NoiseRadius = 3f;
            }
        }
        else if (movement.walking && !movement.crouching && !movement.sprinting) { // moving at medium speed
            curr_state = "medium";
            sounds.start_footsteps("medium");
            OxygenDrop = oxygen_drops[0];
            max_inhale = max_inhales[0];
            min_exhale = min_exhales[0];
            NoiseRadius = 10f;
        }
        else if (movement.crouching) {	// moving at slow speed
            curr_state = "slow";
            sounds.start_footsteps("slow");
            OxygenDrop = oxygen_drops[1];
            max_inhale = max_inhales[1];
            min_exhale = min_exhales[1];
            NoiseRadius = 5f;
        }
        else if (movement.sprinting) {	// moving at fast speed
            curr_state = "fast";
            sounds.start_footsteps("fast");
            OxygenDrop = oxygen_drops[2];
            max_inhale = max_inhales[2];
            min_exhale = min_exhales[2];
            NoiseRadius = 25f;
        }
        SoundTracker.tracker.add_sound(x, y, NoiseRadius);

        // Example: sprinting while exhaling costs 5.5 + 7 = 12.5 oxygen per tick, while walking
        // and inhaling gains 12 - 1.5 = 10.5.
        if (time - last_decrease > decrease_every) {
            last_decrease = time;
            
            Oxygen -= OxygenDrop;
            if (inhaling) {
                Oxygen += inc_ox_per_tick;
            }
            if (exhaling) {
                Oxygen -= dec_ox_per_tick;
            }

            // Under certain levels of oxygen, player will start losing health
			if (Oxygen <= 40) {
				// Loss scales from 0 at oxygen 40 to 5 at oxygen 0; oxygen 20 costs (1 - 0.5) * 5
				// = 2.5 health per tick. Oxygen is clamped only afterwards, so a negative value
				// here costs more than 5.
				float health_loss = (1 - (Oxygen / 40)) * 5;
				Health -= health_loss;
			}
        }

        if (Health <= 0) {
            State.dead = true;
        }

		// Check to make sure that Oxygen is within bounds
		Oxygen = Mathf.Min(Mathf.Max(Oxygen, 0), 125);

        // Start beating when player is below 60
		if (Oxygen <= 60) {
			
			// Adjust volume of hearbeat
			if (Oxygen >= 40) {
				// Oxygen 60 gives volume 0, 50 gives 0.5 and 40 gives 1.
				hb_volume = 1 - (Oxygen - 40) / 20;
				hb_big_interval = 500;
			}
			else if (Oxygen >= 20) {
				// The long gap shrinks from 500 ms at oxygen 40 to 200 ms at 20; oxygen 30 gives
				// 10 / 20 * 300 + 200 = 350 ms. Below 20 the gap keeps its last value.
				hb_big_interval = (Oxygen - 20) / 20 * 300 + 200;
				hb_volume = 1;
			}
			else{
				hb_volume = 1;
			}
            
			// Play sound
			if (curr_interval) {
                if (time - last_interval > hb_small_interval) {
                    sounds.beat(hb_volume);
                    curr_interval = false;
                    last_interval = time;
                }
            }
            else {
                if (time - last_interval > hb_big_interval) {
                    sounds.beat(hb_volume);
                    curr_interval = true;
                    last_interval = time;
                }
            }
        }

        // && binds before ||, so a pending inhale retries every frame without the key. It starts
        // once min_exhale ms have passed since the last exhale began.
        if (!inhaling && Input.GetKeyDown(KeyCode.Space) || inhale_pending) {
            if (time - last_exhale > min_exhale) {
                sounds.inhale(curr_state);
                last_inhale = time;
                inhaling = true;
                exhaling = false;
                inhale_pending = false;
            }
            else {
                inhale_pending = true;
            }
        }
        // An inhale held past max_inhale ms stops by itself; releasing the key later still starts
        // an exhale.
        if (inhaling && time - last_inhale > max_inhale) {
            sounds.unbreathe();
            inhaling = false;
            exhaling = false;
        }
        if (!exhaling && Input.GetKeyUp(KeyCode.Space)) {
            sounds.exhale(curr_state);
            last_exhale = time;
            inhaling = false;
            exhaling = true;
        }
        // An exhale sounds for min_exhale ms, the same wait the next inhale needs.
        if (exhaling && time - last_exhale > min_exhale) {
            sounds.unbreathe();
            exhaling = false;
        }
		
    }
}
