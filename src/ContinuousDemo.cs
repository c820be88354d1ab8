using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using BarcodeScanner;
using BarcodeScanner.Scanner;

public class ContinuousDemo : MonoBehaviour {
    private IScanner BarcodeScanner;
    public Text TextHeader;
    public RawImage Image;
    public AudioSource Audio;
    private float RestartTime;

    // Disable Screen Rotation on that screen
    void Awake () {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    void Start () {
        // Create a basic scanner
        BarcodeScanner = new Scanner();
        BarcodeScanner.Camera.Play();

        // Wait for camera start
        BarcodeScanner.OnReady += (sender, arg) => {
            // Set Orientation & Texture
            Image.transform.localEulerAngles = BarcodeScanner.Camera.GetEulerAngles();
            Image.transform.localScale = BarcodeScanner.Camera.GetScale();
            Image.texture = BarcodeScanner.Camera.Texture;

            // Keep Image Aspect Ratio
            var rect = Image.GetComponent<RectTransform>();
            var newHeight = rect.sizeDelta.x * BarcodeScanner.Camera.Height / BarcodeScanner.Camera.Width;
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, newHeight);

            RestartTime = Time.realtimeSinceStartup;
        };
    }

    void StartScanner () {
        BarcodeScanner.Scan((barCodeType, barCodeValue) => {
            BarcodeScanner.Stop();

            if (TextHeader.text.Length > 250) {
                TextHeader.text = string.Empty;
            }

            TextHeader.text += "Found: " + barCodeType + " / " + barCodeValue + "\n";

            RestartTime += Time.realtimeSinceStartup + 1f;

            // Feedback
            Audio.Play();

            #if UNITY_ANDROID || UNITY_IOS
                Handheld.Vibrate();
            #endif
        });
    }

    void Update () {
        // Check if the Scanner need to be started or next loop
        if (BarcodeScanner != null) {
            BarcodeScanner.Update();
        }

        // Check if the Scanner need to be started again
        if (RestartTime != 0 && RestartTime < Time.realtimeSinceStartup) {
            StartScanner();
            RestartTime = 0;
        }
    }

    public void ClickBack () {
        StartCoroutine(StopCamera(() => {
            SceneManager.LoadScene("Boot");
        }));
    }

    public IEnumerator StopCamera (Action callback) {
        // Stop Scanning
        Image = null;
        BarcodeScanner.Destroy();
        BarcodeScanner = null;

        // Wait a bit
        yield return new WaitForSeconds(0.1f);

        callback();
    }
}
