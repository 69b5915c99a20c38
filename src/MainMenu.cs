using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour 
{

	public float sensitivity;

	public void AdjustSensitivity(float newSensitivity)
	{
		sensitivity = newSensitivity;
	}
	
	
	// Use this for initialization
	void Start ()
	{
		// Stored only here at startup, so later AdjustSensitivity changes are not written to
		// PlayerPrefs by this code.
		PlayerPrefs.SetFloat("sensitivity", sensitivity);
		PlayerPrefs.Save();
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
		}
	

	public void Play()
	{
		SceneManager.LoadScene(1);
	}

	public void Quit()
	{
		Application.Quit();
	}
}
