/*
 * Wraps one WebCamTexture behind IWebcam. It does not start the texture itself. It reports
 * readiness once the texture is larger than 16 pixels each way, and it turns the rotation angle
 * and vertical mirroring into a z rotation and a y scale of -1. After Destroy has stopped the
 * texture and dropped it, IsReady returns false.
 */
using UnityEngine;

namespace BarcodeScanner.Webcam {
    public class UnityWebcam : IWebcam {
        public WebCamTexture Webcam {
            get;
            private set;
        }

        public Texture Texture {
            get { return this.Webcam; }
        }

        public int Width {
            get;
            private set;
        }

        public int Height {
            get;
            private set;
        }

        public UnityWebcam () {
            this.Webcam = new WebCamTexture();
        }

        /// <summary>
        /// Width and Height keep these values if the texture's size changes later, while
        /// GetChecksum reads the live size.
        /// </summary>
        public void SetSize () {
            this.Width = this.Webcam.width;
            this.Height = this.Webcam.height;
        }

        /// <summary>
        /// The texture reports 16×16 until the camera gives its first frame.
        /// </summary>
        public bool IsReady () {
            return this.Webcam != null && this.Webcam.width > 16 && this.Webcam.height > 16;
        }

        public bool IsPlaying () {
            return this.Webcam.isPlaying;
        }

        public void Play () {
            this.Webcam.Play();
        }

        public void Stop () {
            this.Webcam.Stop();
        }

        public void Destroy () {
            if (this.Webcam.isPlaying) {
                this.Webcam.Stop();
            }
            this.Webcam = null;
        }

        public Color32[] GetPixels (Color32[] data) {
            return this.Webcam.GetPixels32(data);
        }

        public float GetRotation () {
            return -this.Webcam.videoRotationAngle;
        }

        public bool IsVerticalyMirrored () {
            return this.Webcam.videoVerticallyMirrored;
        }

        public Vector3 GetEulerAngles () {
            return new Vector3(0f, 0f, this.GetRotation());
        }

        public Vector3 GetScale () {
            return new Vector3(1f, this.IsVerticalyMirrored() ? -1f : 1f, 1f);
        }

        /// <summary>
        /// Changes when the frame's size or orientation does.
        /// </summary>
        public int GetChecksum () {
            // For 640 × 480 at 90 degrees, not mirrored: (640 * 31 + 480) * 31 + 90 = 630010.
            return (this.Webcam.width * 31 + this.Webcam.height) * 31 + this.Webcam.videoRotationAngle + (this.IsVerticalyMirrored() ? 1 : 0);
        }
    }
}
