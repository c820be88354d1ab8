/*
 * Contract for a scanner built from a parser, a webcam and settings. It exposes its current
 * status, starts scanning with a callback that takes two strings, and raises events when its
 * status changes or it becomes ready.
 */
namespace BarcodeScanner {
    using System;
    using UnityEngine;
    using BarcodeScanner.Parser;
    using BarcodeScanner.Scanner;

    public interface IScanner {
        ScannerStatus Status {get;}
        IParser Parser {get;}
        IWebcam Camera {get;}
        ScannerSettings Settings {get;}
        void Scan(Action<string,string> Callback);
        void Stop();
        void Update();
        void Destroy();
        event EventHandler StatusChanged;
        event EventHandler OnReady;
    }
}
