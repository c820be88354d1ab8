/*
 * States a scanner exposes through its Status property: Initialize, Running or Paused.
 */
namespace BarcodeScanner.Scanner {
    public enum ScannerStatus {
        Initialize,
        Running,
        Paused,
    }
}
