/*
 * Handles the password-recovery form. ForgotWithEmail checks the typed address and stores it in
 * Constans.mailUser. It then posts it as "correo" to Constans.urlForgot through the URLLoader and
 * names "CallBack" for the response. CallBack shows a message chosen by which phrase the response
 * contains. On success, ReturnMenu runs two seconds later, clears the form and hides this object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class Forgot : MonoBehaviour {

	[SerializeField]
	private InputField emailField;
	
	[SerializeField]
	private Text message;
	
	[SerializeField]
	private URLLoader loader;
	
	
	
	private void Start () 
	{
		
	}
	
	public void ForgotWithEmail()
		{
	message.text = string.Empty;
		if (emailField.text != string.Empty)
		{
			if (VerifyEmailAddress(emailField.text))
			{
				Constans.mailUser = emailField.text;
				ForgotMethod();
			}else{

				message.text ="Debes ingresar un correo electrónico válido";
			}
		}else{
			message.text ="Debes llenar el campo para continuar";
		}
    
		}

    public bool VerifyEmailAddress(string address)
    {
        string[] mailData = address.Split ('@');
      
		 if (mailData.Length == 2)
        {
           string[] domainData = mailData [1].Split ('.');

            if (domainData.Length >= 2)
            {

           if (domainData [domainData.Length-1].Length == 0)

                    return false;

                return true;

            }
            else
                return false;
        }
        else
            return false;
      

    }

    private void ForgotMethod()
    {
	message.text = "Cargando...";
    Dictionary<string, string> data = new Dictionary<string, string>();
    data.Add("correo", Constans.mailUser);
    loader.POST(Constans.urlForgot, data, this, "CallBack"); 	
    }

    /// <summary>
    /// A success reply schedules ReturnMenu. A not-registered reply shows that error, and any other
    /// reply shows a generic error.
    /// </summary>
    private void CallBack(string resp)
    {
		if (resp.Contains("El correo fue enviado")) 
		{
			message.text = "Revisa tu correo en unos minutos";
			Invoke ("ReturnMenu",2);
		}
		else if (resp.Contains("La dirección de correo no se encuentra")) 
		{
			message.text ="El correo que ingresaste no está registrado";
		}else{
			message.text ="Hubo un error al procesar tu solicitud";
		}
    }

    private void ReturnMenu()
    {
	  // Cancels any ReturnMenu call still pending, so no second run hides the form again later.
	  CancelInvoke ("ReturnMenu");
	  emailField.text = string.Empty;
	  message.text = string.Empty;
      gameObject.SetActive(false);
    }
    
    public void EraseFields()
    {
        emailField.text = string.Empty;
		message.text = string.Empty;
    }
}
