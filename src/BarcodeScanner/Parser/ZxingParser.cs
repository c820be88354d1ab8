/*
 * Reads a barcode from a frame of raw pixels with the ZXing reader. The reader's options come from
 * a ScannerSettings, or from a default one when none is given. Decode returns a ParserResult
 * holding the format name and the decoded text, or null when the input is empty, nothing is found,
 * or decoding throws.
 */
using System;

using UnityEngine;

using Dortario.Utils.Logger;

using ZXing;

namespace BarcodeScanner.Parser {
    public class ZXingParser : IParser {
        public BarcodeReader Scanner {
            get;
            private set;
        }

        public ZXingParser ()
            : this(new ScannerSettings()) {
        }

        /// <summary>
        /// Auto-rotate, inverted-image and try-harder modes are set once here and apply to every
        /// later Decode call.
        /// </summary>
        public ZXingParser (ScannerSettings settings) {
            this.Scanner = new BarcodeReader();
            this.Scanner.AutoRotate = settings.ParserAutoRotate;
            this.Scanner.TryInverted = settings.ParserTryInverted;
            this.Scanner.Options.TryHarder = settings.ParserTryHarder;
        }

        public ParserResult Decode (Color32[] colors, int width, int height) {
            // A zero width or height would make the pixel array unreadable as an image, so it
            // returns null before ZXing runs.
            if (colors == null || colors.Length == 0 || width == 0 || height == 0) {
                return null;
            }

            ParserResult result = null;

            try {
                // decode the current frame
                var decodeResult = this.Scanner.Decode(colors, width, height);

                if (decodeResult != null) {
                    result = new ParserResult(decodeResult.BarcodeFormat.ToString(), decodeResult.Text);
                }
            }
            catch (Exception error) {
                Log.Error(error);
            }

            return result;
        }
    }
}
