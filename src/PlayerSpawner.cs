using UnityEngine;

/// <summary>
/// Creates the player at a fixed position with the spawner's rotation.
/// </summary>
public class PlayerSpawner : MonoBehaviour
{
	public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        Instantiate(player, new Vector3(3, 1, 3), this.transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
