/*
 * End screen: Start frees and shows the cursor, and the buttons reload build scene 0 or quit.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndMenu : MonoBehaviour
{
	void Start()
	{
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
	}
	public void Return()
	{
		SceneManager.LoadScene(0);
	}
	
	public void Quit()
	{
		Application.Quit();
	}
}
