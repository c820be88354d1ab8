/*
 * Holds one decoded code as its type and its value, both set by the constructor and read-only
 * outside the class.
 */
namespace BarcodeScanner.Parser {
    public class ParserResult {
        public string Type {
            get;
            private set;
        }

        public string Value {
            get;
            private set;
        }

        public ParserResult (string type, string value) {
            this.Type = type;
            this.Value = value;
        }
    }
}
