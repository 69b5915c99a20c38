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
		PlayerPrefs.SetFloat("sensitivity", sensitivity);
	}
	
	
	// Use this for initialization
	void Start ()
	{
		// Stored here at startup and again by AdjustSensitivity, where Movement reads it.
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
