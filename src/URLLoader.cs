/*
 * Unity component that sends HTTP GET or POST requests with the legacy WWW class and reports the
 * result by method name. When a request finishes, its coroutine calls SendMessage on the given
 * MonoBehaviour with the name in call. It passes either the response text or the error prefixed
 * with "ERROR:".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal class URLLoader: MonoBehaviour {

	void Start() {
	}
    
    public WWW GET (string url, MonoBehaviour classCallback, string call){
        
        WWW www = new WWW(url);
        // The coroutine runs on this loader, so it stops if the loader is destroyed or its
        // GameObject deactivated. The WWW is returned before the request completes.
        StartCoroutine(WaitForRequest(www, classCallback,call));
        return www;
        
    }

    public WWW POST (string url, Dictionary<string, string> post, MonoBehaviour classCallback, string call){
        
        WWWForm form = new WWWForm();
        foreach(KeyValuePair<string, string> post_arg in post) {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        
        // Passing a form, built with one field for each dictionary entry, makes this request a
        // POST.
        WWW www = new WWW(url, form);
        
        StartCoroutine(WaitForRequest(www, classCallback,call));
        return www;
    }
    
    private IEnumerator WaitForRequest(WWW www, MonoBehaviour callback, string call) {
        yield return www;
        // check for errors
        if (www.error == null) {

            callback.SendMessage(call, www.text);

        } else {

            callback.SendMessage(call, "ERROR:" + www.error);

        }


    }



}
