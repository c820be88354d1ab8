// Stand-in for ZXing's Unity build: reads Unity's Color32 frames and hands the decoding on to
// ZXing.Net's BarcodeReaderGeneric.
using UnityEngine;
using ZXing.Common;

namespace ZXing
{
	public class BarcodeReader
	{
		readonly BarcodeReaderGeneric reader = new BarcodeReaderGeneric();

		public bool AutoRotate
		{
			get => reader.AutoRotate;
			set => reader.AutoRotate = value;
		}

		public bool TryInverted
		{
			get => reader.Options.TryInverted;
			set => reader.Options.TryInverted = value;
		}

		public DecodingOptions Options => reader.Options;

		/// <summary>The code in a frame given bottom row first, as Unity's textures are; null when none.</summary>
		public Result Decode(Color32[] colors, int width, int height)
		{
			var rgba = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					Color32 pixel = colors[(height - 1 - y) * width + x];
					int at = (y * width + x) * 4;
					rgba[at] = pixel.r;
					rgba[at + 1] = pixel.g;
					rgba[at + 2] = pixel.b;
					rgba[at + 3] = pixel.a;
				}
			}
			return reader.Decode(new RGBLuminanceSource(rgba, width, height, RGBLuminanceSource.BitmapFormat.RGBA32));
		}
	}
}
