/*
 * Contract for decoding a frame of Color32 pixels, given its width and height, into a
 * ParserResult.
 */
namespace BarcodeScanner {
    using UnityEngine;
    using BarcodeScanner.Parser;

    public interface IParser {
        ParserResult Decode(Color32[] colors, int width, int height);
    }
}
