using System.Collections.Generic;
using UnityEngine;

public class Constans
{
	//-------URL DE C O N E X I O N-------
	public const string urlRanking ="https://www.runner-game.example/empresas/cliente/ranking.php";
	public const string urlRegister ="https://www.runner-game.example/empresas/cliente/registro.php";
	public const string urlLogin ="https://www.runner-game.example/empresas/cliente/login.php";
	public const string urlScore ="https://www.runner-game.example/empresas/cliente/puntaje.php";
	public const string urlPlayers ="https://www.runner-game.example/empresas/cliente/personajes.php";
	public const string urlForgot ="https://www.runner-game.example/empresas/cliente/contrasena.php";

	//-------V A R I A B L E S - P U B L I C A S-------
	public static bool login = false;
	public static string selectPlayer="Bongo";
	/// <summary>
	/// Static fields keep their values across scene loads, so they carry the session between scenes
	/// until overwritten.
	/// </summary>
	public static string mailUser = string.Empty;
	public static string passUser = string.Empty;
	public static string nickname = string.Empty;
	public static string stars = string.Empty;
	public static string players = string.Empty;
	/// <summary>
	/// These counters use EthSecureNumber, which stores the bits inverted instead of as a plain
	/// int.
	/// </summary>
	public static EthSecureNumber scoreStars = new EthSecureNumber (0);
	public static EthSecureNumber distance = new EthSecureNumber (0);

	public static List<string> playersList = new List<string>(); //Lista que almacena los ids de los personajes que el ussario ha comprado

	//---ARREGLOS PARA OBTENER LOS NOMBRES DE LOS PERSONAJES---
	public static string[] codesPlayers = {"adc125e749b1","43a014ff1471" ,"bab3da93f22b" ,"781c3cc7006c" ,"940cf238a55e" ,"d73b04eb759b","9d8a764dc0d0"
		 											,"8fd9312e9607" ,"51a36ae4f164" ,"60cf4ec75caa" ,"c62a1df72b9d" ,"c45451cd1023" ,"24de5b38fe3b" 
		 											,"86d696cadac8" ,"432d2b1c2625" ,"0876ae72ba9e" ,"aa8fb1a776fd" ,"eac5e226f8a0","656e3c6de58e" ,"cfd2060a1935"};

	/// <summary>
	/// This array is parallel to codesPlayers: entry i of one pairs with entry i of the other. Both
	/// hold 20 entries, so each name here covers two codes.
	/// </summary>
	public static string[] namesPlayers = {"Yoko" ,"Yoko" ,"Yoya" ,"Yoya" ,"Zac" ,"Zac","Zafir"
		 											,"Zafir","Arti" ,"Arti" ,"Creati" ,"Creati" ,"Kipi"	 ,"Kipi","Kiki" ,"Kiki" ,"Igor" ,"Igor" ,"Agnes" ,"Agnes" };

	/// <summary>
	/// This dictionary starts empty and nothing in this class fills it.
	/// </summary>
	public static Dictionary <string, string> playersDictionary = new Dictionary <string, string>();
}
