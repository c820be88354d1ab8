/*
 * Drives the main menu: the logged-in user and stars, which characters are unlocked, character
 * inspection and selection, the animated side panel, volume settings and scene loading. Start
 * rebuilds the shared player dictionary and calls VerificUser, which Login also calls after a
 * login; VerificUser fills Constans.playersList for AvailablePlayers. SelectPlayer acts on the
 * character stored by ShowDescriptionPlayer, so it must run after that.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
	[SerializeField] private Text 			starsUI;
	[SerializeField] private Image 			contentDescription;
	[SerializeField] private Text 			buttonPlayer;
	private GameObject 		tempPlayer;
	[SerializeField] private GameObject 	rightInterfaz;
	[SerializeField] private GameObject 	buttonLogin;
	[SerializeField] private GameObject 	buttonRankingLogin;
	[SerializeField] private GameObject 	buttonRankingGuest;
	[SerializeField] private GameObject 	buttonNewUser;
	[SerializeField] private Text 			nickname;
	[SerializeField] private Text 			volumeMusic;
	[SerializeField] private Text 			volumeSound;
	[SerializeField] private Slider 		musicSlider;
	[SerializeField] private Slider 		effectsSlider;

	[SerializeField] private List<GameObject> 	players 				= new List<GameObject>();
	[SerializeField] private List<Sprite> 		playersDescription 		= new List<Sprite>();
	[SerializeField] private List<Sprite> 		playersDescriptionDisabled 	= new List<Sprite>();
	[SerializeField] private GameObject 		instructionsInterfazPopup;

	void Start()
	{
		// Constans is reached through its type, so the dictionary outlives this scene; clearing
		// first keeps Dictionary.Add from throwing on duplicate keys when the menu loads again.
		// namesPlayers must be at least as long as codesPlayers.
		Constans.playersDictionary.Clear ();
		for (int i = 0; i < Constans.codesPlayers.Length; i++) {
			Constans.playersDictionary.Add (Constans.codesPlayers[i], Constans.namesPlayers[i]);
		}
		VerificUser ();
	}

	void Update() {}

	/// <summary>
	/// Child 0 of each character marks it as unavailable: it is hidden for names found in
	/// playersList and shown for the rest. An empty list changes nothing.
	/// </summary>
	public void AvailablePlayers()
	{
		if (Constans.playersList.Count > 0)
		{
			for (int i = 0; i < players.Count; i++)
			{
				if (Constans.playersList.Contains(players[i].name))
				{
					players[i].transform.GetChild(0).gameObject.SetActive(false);
				}
				else
				{
					players[i].transform.GetChild(0).gameObject.SetActive(true);
				}
			}
		}
	}

	public void ShowDescriptionPlayer(GameObject player)
	{
		tempPlayer 				= player;
		// An inactive child 0 means the character is available, so its description and a play
		// label are shown and the choice is stored. Otherwise the disabled art is shown. Sprites
		// are matched by asset name to the object's name.
		if (!player.transform.GetChild(0).gameObject.activeSelf)
		{
			buttonPlayer.text 	= "JUGAR CON " + tempPlayer.name.ToUpper();

			for (int i = 0; i < playersDescription.Count; i++)
			{
				if (tempPlayer.name == playersDescription[i].name)
				{
					contentDescription.sprite 	= playersDescription[i];
				}
			}

			contentDescription.GetComponent<Animator>().SetBool("Action", true);
			Constans.selectPlayer 				= tempPlayer.name;
		}
		else
		{
			buttonPlayer.text 	= "CERRAR";

			for (int i = 0; i < playersDescriptionDisabled.Count; i++)
			{
				if (tempPlayer.name == playersDescriptionDisabled[i].name)
				{
					contentDescription.sprite 	= playersDescriptionDisabled[i];
				}
			}

			contentDescription.GetComponent<Animator>().SetBool("Action", true);
		}
	}

	public void SelectPlayer()
	{
		if (!tempPlayer.transform.GetChild(0).gameObject.activeSelf)
		{
			contentDescription.GetComponent<Animator>().SetBool("Action", false);

			// Child 1 marks the chosen character, and only the one named in Constans.selectPlayer
			// is lit.
			for (int i = 0; i < players.Count; i++)
			{
				if (players[i].name == Constans.selectPlayer)
				{
					players[i].transform.GetChild(1).gameObject.SetActive(true);
				}
				else
				{
					players[i].transform.GetChild(1).gameObject.SetActive(false);
				}
			}
		}
		else
		{
			contentDescription.GetComponent<Animator>().SetBool("Action", false);
		}
	}

	public void ControllerRightInterfaz(bool action) 
	{
		if (Constans.login)
		{
			buttonRankingLogin.SetActive (true);
			buttonRankingGuest.SetActive (false);
		}
		else
		{
			buttonRankingLogin.SetActive (false);
			buttonRankingGuest.SetActive (true);
		}
			
		rightInterfaz.transform.parent.GetComponent<Animator> ().SetBool("Show", action);
		// Cancelling first stops a pending hide from switching the panel off after it is reopened
		// within half a second.
		CancelInvoke ("HideRightInterfaz");

		if (!action)
		{
			Invoke ("HideRightInterfaz", 0.5f);
		}
	}

	private void HideRightInterfaz()
	{
		CancelInvoke ("HideRightInterfaz");
		rightInterfaz.SetActive (false);
	}

	public void UpdateSlider()
	{
		// The companion "Set" key separates a saved value from none, because GetFloat returns 0
		// for a missing key. A slider with no saved value starts at 1.0.
		if(PlayerPrefs.GetString("SliderVolumeMusicSet") == "true")
		{
			musicSlider.value 	= PlayerPrefs.GetFloat ("SliderVolumeMusic");
		}
		else
		{
			musicSlider.value 	= 1.0f;
		}

		if(PlayerPrefs.GetString("SliderVolumeEffectsSet") == "true")
		{
			effectsSlider.value = PlayerPrefs.GetFloat ("SliderVolumeEffects");
		}
		else
		{
			effectsSlider.value = 1.0f;
		}
	}

	public void ControllerSliderVolume(Slider sVolume)
	{
		// The slider's object name is the PlayerPrefs key, so it must be SliderVolumeMusic or
		// SliderVolumeEffects to match UpdateSlider and the labels.
		PlayerPrefs.SetFloat (sVolume.name, sVolume.value);
		PlayerPrefs.SetString (sVolume.name + "Set", "true");

		int val 			= 0;
		// Convert.ToInt32 rounds halves to even: 0.75 gives 7.5 and shows 8.
		val 				= System.Convert.ToInt32 (sVolume.value * 10);
		if (sVolume.name == "SliderVolumeMusic")
		{
			volumeMusic.text 	= val.ToString ();	
		}
		else if (sVolume.name == "SliderVolumeEffects")
		{
			volumeSound.text	= val.ToString ();
		}

		FindObjectOfType<SoundManager> ().UpdateChanges ();
	}

	public void AccessScene(string nameScene)
	{
		if (nameScene == "Game")
		{
			// The first request for Game only sets the flag and opens the instructions popup; a
			// later call loads the scene.
			if(PlayerPrefs.GetString("FirstEntrance") == "true")
			{
				SceneManager.LoadScene(nameScene);
			}
			else
			{
				PlayerPrefs.SetString ("FirstEntrance", "true");
				instructionsInterfazPopup.SetActive (true);
			}
		}
		else
		{
			SceneManager.LoadScene(nameScene);
		}
	}

	public void ActivePage(string url)
	{
		Application.OpenURL (url);
	}

	public void VerificUser()
	{
		if (Constans.nickname != string.Empty)
		{
			buttonLogin.SetActive (false);

			nickname.text 		= Constans.nickname;
			nickname.gameObject.SetActive (true);

			buttonNewUser.SetActive (false);
		}

		// A comma list such as "Bongo,Coco" replaces playersList. Any value without a comma,
		// including an empty one, appends the two default characters instead.
		if (Constans.players.Contains (","))
		{
			string[] temp 	= Constans.players.Split (char.Parse (","));

			Constans.playersList.Clear ();
			for (int i = 0; i < temp.Length; i++)
			{
				Constans.playersList.Add (temp[i]);
			}
		}
		else
		{
			Constans.playersList.Add ("Bongo");
			Constans.playersList.Add ("Coco");
		}

		if (Constans.stars != string.Empty)
		{
			// A stored value of "42" shows as 00042; a non-numeric value makes Convert.ToInt32
			// throw.
			starsUI.text 		= System.Convert.ToInt32 (Constans.stars).ToString ("00000");
		}
		else
		{
			starsUI.text 		= "00000";
		}
	}

	public void LogOut()
	{
		Constans.nickname 		= string.Empty;
		Constans.login 			= false;
		Constans.stars 			= string.Empty;
		Constans.players 		= string.Empty;

		buttonLogin.SetActive (true);

		nickname.text 			= Constans.nickname;
		nickname.gameObject.SetActive (false);

		buttonNewUser.SetActive (true);

		starsUI.text 			= "00000";
		Constans.playersList.Clear ();
		Constans.playersList.Add ("Bongo");
		Constans.playersList.Add ("Coco");
	}
}
