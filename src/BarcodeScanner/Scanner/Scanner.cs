/*
 * Runs barcode scanning as a state machine polled by Update. It starts in Initialize and waits
 * until the webcam is ready, then records the frame size, moves to Paused and raises OnReady. Scan
 * stores the callback and switches to Running. From then on, each Update copies the camera's
 * pixels into a reused buffer and passes them to the parser with the recorded width and height,
 * and any non-null result goes to the callback. Stop returns the scanner to Paused, and every
 * status change raises StatusChanged.
 */
using System;

using UnityEngine;

using BarcodeScanner.Parser;
using BarcodeScanner.Webcam;

namespace BarcodeScanner.Scanner {
    public class Scanner : IScanner {
        public event EventHandler StatusChanged;
        public event EventHandler OnReady;

        private ScannerStatus status = ScannerStatus.Initialize;
        private Action<string, string> Callback;
        /// <summary>
        /// Handed back to GetPixels on each frame so the same array can be filled again; it is null
        /// before the first Running frame.
        /// </summary>
        private Color32[] pixels;

        public ScannerStatus Status {
            get { return this.status; }
            private set {
                this.status = value;
                if (this.StatusChanged != null) {
                    this.StatusChanged(this, EventArgs.Empty);
                }
            }
        }

        public IParser Parser {
            get;
            private set;
        }

        public IWebcam Camera {
            get;
            private set;
        }

        public ScannerSettings Settings {
            get;
            private set;
        }

        public Scanner () {
            this.Settings = new ScannerSettings();
            this.Parser = new ZXingParser(this.Settings);
            this.Camera = new UnityWebcam();
        }

        public void Scan (Action<string, string> callback) {
            this.Callback = callback;
            this.Status = ScannerStatus.Running;
        }

        public void Stop () {
            this.Status = ScannerStatus.Paused;
        }

        /// <summary>
        /// Waits for the camera, then decodes one frame per call while running and hands a found
        /// code to the callback.
        /// </summary>
        public void Update () {
            if (this.Status == ScannerStatus.Initialize) {
                if (this.Camera.IsReady()) {
                    this.Camera.SetSize();
                    this.Status = ScannerStatus.Paused;
                    if (this.OnReady != null) {
                        this.OnReady(this, EventArgs.Empty);
                    }
                }
            }
            else if (this.Status == ScannerStatus.Running) {
                this.pixels = this.Camera.GetPixels(this.pixels);
                ParserResult result = this.Parser.Decode(this.pixels, this.Camera.Width, this.Camera.Height);
                if (result != null) {
                    // Scanning keeps running after a hit, and only Stop ends it, so the callback
                    // can be called again for the same code on later frames.
                    this.Callback(result.Type, result.Value);
                }
            }
        }

        public void Destroy () {
            this.Stop();
            this.Camera.Destroy();
        }
    }
}
