/*
 * Plays audio through five AudioSource components on this object, which Start picks by index. They
 * serve one-shot effects, a looping footstep track, breath clips, looping background music and a
 * monster channel. The sources are static, so every instance shares the ones taken by the most
 * recent Start, and the public methods need Start to have run first. Footsteps restart only when
 * their speed type changes, while each inhale or exhale picks one of three clips at random for the
 * given speed.
 */
using System;
using UnityEngine;

public class Sounds : MonoBehaviour
{
    /// <summary>
    /// Created in Start and used to choose among the three breath clips.
    /// </summary>
    private System.Random rnd;

    // Audio sources
    private static AudioSource source;
    private static AudioSource footsteps;
    private static AudioSource breather;
    private static AudioSource background;
    private static AudioSource monster;

    // Background and monster sounds
    public AudioClip backMusic;
	public AudioClip monsterSound;

    // Attack sounds
    public AudioClip taser;
	public AudioClip firecracker;
	public AudioClip heartbeat;
	public AudioClip crack1;
	public AudioClip crack2;
	public AudioClip crack3;

    // Player sounds
    public AudioClip footsteps_medium;
    public AudioClip footsteps_slow;
    public AudioClip footsteps_fast;

    public AudioClip inhale_slow_1;
    public AudioClip inhale_slow_2;
    public AudioClip inhale_slow_3;
    public AudioClip exhale_slow_1;
    public AudioClip exhale_slow_2;
    public AudioClip exhale_slow_3;

    public AudioClip inhale_med_1;
    public AudioClip inhale_med_2;
    public AudioClip inhale_med_3;
    public AudioClip exhale_med_1;
    public AudioClip exhale_med_2;
    public AudioClip exhale_med_3;

    public AudioClip inhale_fast_1;
    public AudioClip inhale_fast_2;
    public AudioClip inhale_fast_3;
    public AudioClip exhale_fast_1;
    public AudioClip exhale_fast_2;
    public AudioClip exhale_fast_3;

    /// <summary>
    /// The speed type now looping. Empty means stopped, so the next start_footsteps call always
    /// restarts playback.
    /// </summary>
    private string curr_footsteps = string.Empty;

    public void tase()
    {
        source.PlayOneShot(taser, 1);
    }

    public void firecrack()
    {
        source.PlayOneShot(firecracker, 1);
    }

    /// <summary>
    /// The caller supplies the volume; Player_Stats passes values from 0 to 1.
    /// </summary>
    public void beat(float volume)
    {
        source.PlayOneShot(heartbeat, volume);
    }

    public void neckbreak()
    {
        source.PlayOneShot(crack1, 1);
    }

    public void start_footsteps(string t)
    {
        footsteps.loop = true;
        // Player_Stats calls this on every moving frame, so this comparison keeps the loop from
        // restarting each frame. An unrecognised type still restarts whatever clip is already
        // loaded.
        if (curr_footsteps != t)
        {
            curr_footsteps = t;
            if (t == "medium")
            {
                footsteps.volume = 0.3f;
                footsteps.clip = footsteps_medium;
            }
            else if (t == "slow")
            {
                footsteps.volume = 0.1f;
                footsteps.clip = footsteps_slow;
            }
            else if (t == "fast")
            {
                footsteps.volume = 1;
                footsteps.clip = footsteps_fast;
            }
            footsteps.Play();
        }
    }

    public void stop_footsteps()
    {
        curr_footsteps = string.Empty;
        footsteps.Stop();
    }

    /// <summary>
    /// Breath volume rises with speed: slow 0.6, medium 0.8, fast 1. Any other string replays the
    /// clip already on breather.
    /// </summary>
    public void inhale(string t)
    {
        if (t == "medium")
        {
            breather.volume = 0.8f;
            // Next excludes its upper bound, so n is 0, 1 or 2 and one branch always matches.
            int n = rnd.Next(0, 3);

            if (n == 0)
            {
                breather.clip = inhale_med_1;
            }
            else if (n == 1)
            {
                breather.clip = inhale_med_2;
            }
            else if (n == 2)
            {
                breather.clip = inhale_med_3;
            }
        }
        else if (t == "slow")
        {
            breather.volume = 0.6f;
            int n = rnd.Next(0, 3);

            if (n == 0)
            {
                breather.clip = inhale_slow_1;
            }
            else if (n == 1)
            {
                breather.clip = inhale_slow_2;
            }
            else if (n == 2)
            {
                breather.clip = inhale_slow_3;
            }
        }
        else if (t == "fast")
        {
            breather.volume = 1;
            int n = rnd.Next(0, 3);

            if (n == 0)
            {
                breather.clip = inhale_fast_1;
            }
            else if (n == 1)
            {
                breather.clip = inhale_fast_2;
            }
            else if (n == 2)
            {
                breather.clip = inhale_fast_3;
            }
        }
        breather.Play();
    }

    /// <summary>
    /// Mirrors inhale with the exhale clips. Both share the breather source, so starting one cuts
    /// off the other.
    /// </summary>
    public void exhale(string t)
    {
        if (t == "medium")
        {
            breather.volume = 0.8f;
            int n = rnd.Next(0, 3);

            if (n == 0)
            {
                breather.clip = exhale_med_1;
            }
            else if (n == 1)
            {
                breather.clip = exhale_med_2;
            }
            else if (n == 2)
            {
                breather.clip = exhale_med_3;
            }
        }
        else if (t == "slow")
        {
            breather.volume = 0.6f;
            int n = rnd.Next(0, 3);

            if (n == 0)
            {
                breather.clip = exhale_slow_1;
            }
            else if (n == 1)
            {
                breather.clip = exhale_slow_2;
            }
            else if (n == 2)
            {
                breather.clip = exhale_slow_3;
            }
        }
        else if (t == "fast")
        {
            breather.volume = 1;
            int n = rnd.Next(0, 3);

            if (n == 0)
            {
                breather.clip = exhale_fast_1;
            }
            else if (n == 1)
            {
                breather.clip = exhale_fast_2;
            }
            else if (n == 2)
            {
                breather.clip = exhale_fast_3;
            }
        }
        breather.Play();
        
    }

    public void unbreathe()
    {
        // Player_Stats calls this when an inhale or exhale runs past its time limit.
        breather.Stop();
    }

    // Start is called before the first frame update
    void Start()
    {
        rnd = new System.Random();
        // GetComponents order fixes each source's role. The object needs at least five AudioSource
        // components, or this indexing throws.
        source = GetComponents<AudioSource>()[0];
        footsteps = GetComponents<AudioSource>()[1];
        breather = GetComponents<AudioSource>()[2];
        background = GetComponents<AudioSource>()[3];
        background.volume = 0.5f;
        background.loop = true;
        background.clip = backMusic;
        background.Play();
        monster = GetComponents<AudioSource>()[4];
        monster.volume = 0.5f;
    }

}
