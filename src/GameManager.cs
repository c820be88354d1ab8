using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour 
{
	//-------ENLACES DE INTERFAZ-------
	[SerializeField] private GameObject loseInterfaz;
	[SerializeField] private Text scoreUI;
	[SerializeField] private Text distanceUI;
	[SerializeField] private Text endScoreUI;
	[SerializeField] private RectTransform pivotEnergyBar;

	//-------ENLACES DE SCRIPT------
	private PlayerController enlacePlayer;

	//-------F U N C I O N E S - L O C A L E S-------
	private void Start () 
	{
		enlacePlayer = FindObjectOfType <PlayerController>();
		// The statics outlive scene loads, so both counters are reset each time this scene starts.
		Constans.scoreStars.setValue(0);
		Constans.distance.setValue(0);
	}

	private void Update()
	{
		// Distance updates only while the player is in play and past x = 0.
		if (enlacePlayer.transform.position.x >0 && enlacePlayer.InGamePlayer == true)
		{
			// The distance is padded to five digits and rounded. For example, 42.6 shows "00043"
			// and is stored as 43.
			distanceUI.text = enlacePlayer.transform.position.x.ToString("00000");	
			Constans.distance.setValue(Convert.ToInt32(enlacePlayer.transform.position.x));
		}
	}

	//-------F U N C I O N E S - P U B L I C A S-------
	public void BehaviorBarEnergy(float behaviorFloat)
	{
			//Valida que la BarEnergy no sea inferior a 0, en ese caso listo y se le acaban las vidas al jugador
			if (pivotEnergyBar.localScale.x < 0f)
			{
				// This tests the scale already applied, not behaviorFloat. A negative value is
				// first written by the last branch and only ends the run on the next call.
				FindObjectOfType <PlayerController>().InGamePlayer = false;
				loseInterfaz.SetActive(true);
				// The final star count is kept as text in Constans.stars.
				Constans.stars = Constans.scoreStars.getValue().ToString();
				endScoreUI.text = Constans.scoreStars.getValue().ToString("00000");
				enlacePlayer.InGamePlayer = false;
				FindObjectOfType <SoundManager> ().ApplySound(3);		//Llama a la función que ejecuta un sonido en especifico
			}
			//Valida que la Bareenergy no sea superior a 1
			else if (behaviorFloat > 1f)
			{	//Asigna un valor de 1 a la BarEnergy
				// Values above 1 are capped to a full bar.
				pivotEnergyBar.localScale = new Vector3 (1, pivotEnergyBar.localScale.y, pivotEnergyBar.localScale.z);	
			}
			else 
			{	//Asigna un valor a la BarEnergy que hace la función del shield
			pivotEnergyBar.localScale = new Vector3 (behaviorFloat, pivotEnergyBar.localScale.y, pivotEnergyBar.localScale.z);	
			}
	}

	//Función que modifica el texto del U.I del score
	public void SetScoreInterfaz()
	{
		scoreUI.text = Constans.scoreStars.getValue().ToString("00000");
	}
	
	//Función que pausa el juego
	public void PausedMethod(bool action)
	{
		// True resumes play and false pauses it.
		FindObjectOfType<PlayerController>().InGamePlayer = action;
	}

	//Cambio de escenas
	public void ScenesMethod(string nameScene)
	{
		SceneManager.LoadScene (nameScene);	
	}
}
