/*
 * Drives the Scanner scene end to end: a synthetic frame is written to a temporary file,
 * WEBCAM_IMAGE points at it, the game boots into the scene, and TextHeader is read. Scan must run
 * before header checks; Dispose clears both after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BarcodeScanner.Parser;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZXing;
using ZXing.QrCode;

/// <summary>The Scanner scene reading the camera frame that WEBCAM_IMAGE names.</summary>
public class ScannerTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance per test, so each test gets its own file.
	/// </summary>
	readonly string frame = Path.GetTempFileName();

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("WEBCAM_IMAGE", null);
		File.Delete(frame);
	}

	/// <summary>Writes a binary PPM, dark where the predicate holds, and opens the Scanner scene on it.</summary>
	void Scan(int width, int height, Func<int, int, bool> dark)
	{
		var image = new MemoryStream();
		// Binary PPM: magic, size, max value 255, then three bytes per pixel, so 300 by 200 gives
		// 180000 bytes.
		image.Write(Encoding.ASCII.GetBytes($"P6\n{width} {height}\n255\n"));
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				image.Write(Enumerable.Repeat(dark(x, y) ? (byte)0 : (byte)255, 3).ToArray());
			}
		}
		File.WriteAllBytes(frame, image.ToArray());
		Environment.SetEnvironmentVariable("WEBCAM_IMAGE", frame);
		Play.Boot();
		Play.Do("click MenuManager.AccessScene Scanner");
	}

	static string Header => Play.Text("TextHeader");

	[Fact]
	public void ACodeInTheCameraIsFoundAgainEachSecondUntilGoingBack()
	{
		var code = new QRCodeWriter().encode("runner-42", BarcodeFormat.QR_CODE, 300, 200);
		Scan(300, 200, (x, y) => code[x, y]);
		Play.Do("wait 3");
		Assert.StartsWith("Found: QR_CODE / runner-42\n", Header);
		// Counts newline-ended lines; after three seconds, two or three finds are accepted.
		Assert.InRange(Header.Split('\n').Length - 1, 2, 3);
		RawImage image = Play.Find("Image").GetComponent<RawImage>();
		Assert.NotNull(image.texture);
		Assert.Equal(400, ((RectTransform)image.transform).sizeDelta.y);

		Play.Do("wait 12");
		// After fifteen seconds the header must stay under 250 characters plus one entry.
		Assert.InRange(Header.Length, 1, 250 + "Found: QR_CODE / runner-42\n".Length);
		Play.Do("click ContinuousDemo.ClickBack", "wait 0.2");
		Assert.NotNull(Play.Find("MenuManager"));
	}

	[Fact]
	public void ABlankFrameFindsNothing()
	{
		Scan(120, 100, (x, y) => false);
		Play.Do("wait 2");
		Assert.NotNull(Play.Find("Image").GetComponent<RawImage>().texture);
		Assert.Equal("", Header);
	}

	[Fact]
	public void EmptyFramesGiveNullAndDecodingErrorsAreLogged()
	{
		var parser = new ZXingParser();
		Assert.Equal("", Play.Capture(() =>
		{
			Assert.Null(parser.Decode(null, 10, 10));
			// Null pixels or zero width must return null without logging.
			Assert.Null(parser.Decode(new Color32[100], 0, 10));
		}));
		// Four pixels fall short of the 100 that 10 by 10 needs, so the error is logged, not
		// thrown.
		string log = Play.Capture(() => Assert.Null(parser.Decode(new Color32[4], 10, 10)));
		Assert.Contains("IndexOutOfRange", log);
	}
}
