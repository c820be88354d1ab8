/*
 * Handles the login form. It checks that both fields are filled, stores the credentials in
 * Constans and posts them through the URLLoader. On a welcome reply it saves the stars and
 * players, then after two seconds hides the form and asks MenuManager to refresh the menu.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Login : MonoBehaviour
{
	[SerializeField] private InputField 	nicknameField;
	[SerializeField] private InputField 	passField;
	[SerializeField] private Text			message;
	[SerializeField] private URLLoader 		loader;
	private MenuManager		enlaceManager;


	void Start()
	{
		enlaceManager 			= FindObjectOfType<MenuManager>();
	}

	public void LoginWithNickname()
	{
		message.text 			= string.Empty;

		if (nicknameField.text != string.Empty && passField.text != string.Empty)
		{
			Constans.nickname 	= nicknameField.text;
			Constans.passUser 	= passField.text;

			LoginMethod ();
		}
		else
		{
			message.text 		= "Debes llenas los campos necesarios";
		}
	}

	private void LoginMethod()
	{
		message.text 	= "Cargando...";

		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("nickname", Constans.nickname);
		parameters.Add("password", Constans.passUser);

		// CallBack is named here as a string, so renaming that method means updating this argument
		// too.
		loader.POST (Constans.urlLogin, parameters, this, "CallBack");
	}

	private void CallBack(string resp)
	{
		// A reply like "Bienvenido-120-Bongo,Coco" splits into the greeting, the star count "120"
		// and the comma list of players that MenuManager.VerificUser later parses.
		string[] action 		= resp.Split (char.Parse ("-"));

		if (resp.Contains ("El usuario y/o contraseña es incorrecto"))
		{
			message.text 				= "El usuario y/o contraseña es incorrecto";
			Constans.nickname 			= string.Empty;
		}
		else if (action [0].Contains ("Bienvenido"))
		{
			Constans.stars 			= action [1];
			Constans.players 		= action [2];

			message.text 			= "Bienvenido " + Constans.nickname;
			// The delay leaves the greeting visible before ReturnMethod hides the form.
			Invoke ("ReturnMethod", 2.0f);
		}
		else
		{
			Constans.nickname 			= string.Empty;
		}
	}

	private void ReturnMethod()
	{
		gameObject.SetActive (false);

		nicknameField.text 	= string.Empty;
		passField.text 		= string.Empty;
		message.text 		= string.Empty;
		Constans.login 		= true;

		enlaceManager.VerificUser ();
	}

	public void EraseFields()
	{
		nicknameField.text 			= string.Empty;
		nicknameField.text 			= string.Empty;
		passField.text 				= string.Empty;
		message.text 				= string.Empty;
	}
}
