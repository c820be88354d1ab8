/*
 * Sends the player's distance and star score to a server when logged in, then loads the scene
 * named in nameScene. The request goes through URLLoader, which delivers the reply to CallBack by
 * name. A guest skips the request and loads the scene at once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class UpdateScore : MonoBehaviour {

    [SerializeField]
    URLLoader loader;

    public string nameScene { get; set; }   

    // Use this for initialization
    void Start () {

    }

    public void SendScore(){

        if (Constans.login){


            Dictionary<string, string> post = new Dictionary<string, string>();
            post.Add("nickname", Constans.nickname);
            post.Add("distancia", Constans.distance.getValue().ToString());
            post.Add("puntaje", Constans.scoreStars.getValue().ToString());
            
            // "CallBack" must match the method name below, because the loader calls it through
            // SendMessage.
            loader.POST(Constans.urlScore, post, this, "CallBack");
            
        }else {
            if (nameScene != string.Empty) {
                SceneManager.LoadScene (nameScene);
            }
        }

    }

    void CallBack(string resp){
        // For a reply "ok enviado-42", resulData[1] is "42", so Constans.stars becomes "00042".
        string[] resulData = resp.Split(char.Parse("-"));
        if(resulData[0].Contains("enviado") && nameScene != string.Empty){
            Constans.stars = System.Convert.ToInt32(resulData[1]).ToString("00000");
            SceneManager.LoadScene(nameScene);
        }else if (nameScene != string.Empty) {
            SceneManager.LoadScene(nameScene);
        }
    }
}
