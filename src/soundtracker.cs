/*
 * Keeps a shared, bounded list of recent noises that enemies query by position. add_sound appends
 * a sound and drops the oldest past 10, while get_last_heard hands each sound to at most one
 * caller.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sound {
    public float x, y, r;

    public Sound(float x, float y, float r) { this.x = x; this.y = y; this.r = r; }
    public Sound(int x, int y, int r) { this.x = x; this.y = y; this.r = r; }
    public Sound(double x, double y, double r) { this.x = (float)x; this.y = (float)y; this.r = (float)r; }
}

public class Tracker { 
    LinkedList<Sound> sounds;
    int max_sounds = 10;
    public Tracker() {
        this.sounds = new LinkedList<Sound>();
    }

    /// <summary>
    /// A sound is heard when the distance is at most r: a radius-30 sound 20 units away is heard.
    /// </summary>
    bool reachable(float x, float y, Sound s) {
        return (s.r) >= Mathf.Sqrt(Mathf.Pow(s.x - x, 2) + Mathf.Pow(s.y - y, 2));
    }

    /// <summary>
    /// Pops from newest to oldest, discarding out-of-range sounds along with the one it returns.
    /// (-1, -1) means nothing was heard, and the list is then empty.
    /// </summary>
    public Vector2 get_last_heard(float x, float y) {
        while (this.sounds.Count != 0) {
            Sound s = this.sounds.Last.Value;
            this.sounds.RemoveLast();
            if (reachable(x,y,s)) {
                return new Vector2(s.x, s.y);
            }
        }
        return new Vector2(-1, -1);
    }

    public void add_sound(float x, float y, float r) {
        while (this.sounds.Count >= max_sounds) {
            this.sounds.RemoveFirst();
        }
        this.sounds.AddLast(new Sound(x,y,r));
    }
}

public class SoundTracker : MonoBehaviour
{
    public static Tracker tracker;
    // Start is called before the first frame update
    void Start()
    {
        SoundTracker.tracker = new Tracker();
    }
}
