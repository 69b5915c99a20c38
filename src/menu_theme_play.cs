/*
 * Loops the menu theme on one AudioSource and plays click sounds, from click() or the H key, on
 * another.
 */
using UnityEngine;

public class menu_theme_play : MonoBehaviour
{
	private AudioSource background;	
	private AudioSource clicker;	


	public AudioClip menu_theme;
	public AudioClip click_sound;

	public void click()
	{
		clicker.PlayOneShot(click_sound, 1.0F);
	}

	void Start()
	{
		// Needs at least two AudioSource components on this object; their order decides which
		// plays the music.
		background = GetComponents<AudioSource>()[0];
		clicker = GetComponents<AudioSource>()[1];
		background.loop = true;
		background.volume = 1.0F;
		clicker.volume = 0.15F;
		background.clip = menu_theme;
		background.Play();
	}
	void Update()
	{
		if (Input.GetKeyDown("h"))
		{
			click();
		}
	}
}
