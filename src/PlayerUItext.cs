/*
 * Copies values from Player_Stats into the HUD each frame. The breathing label checks inhaling
 * before exhaling, and the crosshair shows only while Items.armed is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerUItext : MonoBehaviour
{
	public Text Oxygen;
	public Text Health;
	public Text Noise;
	public Text OxygenDrop;
	public Text State;
	public Image OxygenBar;
	public Image HealthBar;

	void Update () {
	Oxygen.text = "Oxygen: " + Player_Stats.Oxygen ;
	Health.text = "Health: " + Player_Stats.Health;
	Noise.text = "Noise: " + '\n' + "    " + Player_Stats.NoiseRadius + "m";
	OxygenDrop.text = "Oxygen drop: " + Player_Stats.OxygenDrop + " per ms";
	if (Player_Stats.inhaling) {
		State.text = "State: inhaling";
	}
	else if (Player_Stats.exhaling) {
		State.text = "State: exhaling";
	}
	else {
		State.text = "State: holding";
	}
  if (Items.armed){
      transform.Find("CrossHair").gameObject.SetActive(true);
			transform.Find("MiddleDot").gameObject.SetActive(false);
  }
  else{
      transform.Find("CrossHair").gameObject.SetActive(false);
			transform.Find("MiddleDot").gameObject.SetActive(true);
  }


	// Oxygen fills the bar at 0.8 per 100, so an Oxygen of 125 fills it; health fills at 1 per
	// 100.
	OxygenBar.fillAmount = Player_Stats.Oxygen *0.01f * 4f / 5f;
	HealthBar.fillAmount = Player_Stats.Health *0.01f;
	}
}
