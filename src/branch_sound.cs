using UnityEngine;

public class branch_sound : MonoBehaviour
{
    private Sounds sounds;
    // Start is called before the first frame update
    void Start()
    {
        sounds = GameObject.FindGameObjectWithTag("AudioPlayer").GetComponent<Sounds>();
    }

    // Update is called once per frame
    void Update()
    {
    
    }

     /// <summary>
     /// Any collider entering the trigger makes a radius-30 sound at its x,z. The branch is then
     /// moved 100 units down so it cannot be triggered again where it lay.
     /// </summary>
     void OnTriggerEnter(Collider col) {
        SoundTracker.tracker.add_sound(col.transform.position[0], col.transform.position[2],30f);
        this.sounds.neckbreak();
        this.transform.position = new Vector3(
            this.transform.position[0],this.transform.position[1]-100, this.transform.position[2]
        );
     }
}
