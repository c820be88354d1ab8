/*
 * Holds the three switches that Scanner passes to ZXingParser: by default auto-rotate and inverted
 * tries are on and try-harder is off.
 */
namespace BarcodeScanner {
    public class ScannerSettings {
        public bool ParserAutoRotate {
            get;
            set;
        }

        public bool ParserTryInverted {
            get;
            set;
        }

        public bool ParserTryHarder {
            get;
            set;
        }

        public ScannerSettings () {
            this.ParserAutoRotate = true;
            this.ParserTryInverted = true;
            this.ParserTryHarder = false;
        }
    }
}
