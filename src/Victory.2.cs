/*
 * Loads scene 4 when an object tagged Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class victory : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
		if (other.tag == "Player") {
            SceneManager.LoadScene(4);
        }
    }
}
