// Stand-in for the Unity engine (not Unity itself): cameras, renderers, sprites, sound and the
// webcam. Nothing is drawn or heard; sprites and clips are names only (blank placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Vector2 size;

		public Sprite(string name, float width = 1, float height = 1)
		{
			this.name = name;
			size = new Vector2(width, height);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 value) ? value : Vector2.zero;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public Bounds bounds => new Bounds(transform.position, sprite == null ? Vector3.zero : (Vector3)sprite.size);
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 16f / 9;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	/// <summary>Nothing is animated.</summary>
	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value) { }
	}

	public class Texture : Object
	{
		public virtual int width => 0;
		public virtual int height => 0;
	}

	/// <summary>
	/// The camera device. Setting: WEBCAM_IMAGE names a binary PPM (P6) file; once playing, the
	/// texture has that image's size and pixels. Without one it stays 16×16, as a camera that has
	/// not started yet.
	/// </summary>
	public class WebCamTexture : Texture
	{
		int w = 16, h = 16;
		Color32[] pixels = new Color32[16 * 16];

		public bool isPlaying { get; private set; }
		public override int width => w;
		public override int height => h;
		public int videoRotationAngle => 0;
		public bool videoVerticallyMirrored => false;

		public void Play()
		{
			isPlaying = true;
			string path = Environment.GetEnvironmentVariable("WEBCAM_IMAGE");
			if (!string.IsNullOrEmpty(path))
			{
				ReadPpm(File.ReadAllBytes(path));
			}
		}

		public void Stop() => isPlaying = false;

		/// <summary>The frame's pixels, bottom row first, as Unity gives them.</summary>
		public Color32[] GetPixels32(Color32[] colors = null)
		{
			if (colors == null || colors.Length != pixels.Length)
			{
				colors = new Color32[pixels.Length];
			}
			pixels.CopyTo(colors, 0);
			return colors;
		}

		void ReadPpm(byte[] file)
		{
			int at = 0;
			string Token()
			{
				while (char.IsWhiteSpace((char)file[at]) || file[at] == '#')
				{
					at = file[at] == '#' ? Array.IndexOf(file, (byte)'\n', at) : at + 1;
				}
				int start = at;
				while (!char.IsWhiteSpace((char)file[at]))
				{
					at++;
				}
				return System.Text.Encoding.ASCII.GetString(file, start, at - start);
			}
			if (Token() != "P6")
			{
				throw new InvalidDataException("WEBCAM_IMAGE is not a binary PPM (P6)");
			}
			w = int.Parse(Token());
			h = int.Parse(Token());
			Token();
			at++;
			pixels = new Color32[w * h];
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++, at += 3)
				{
					pixels[(h - 1 - y) * w + x] = new Color32(file[at], file[at + 1], file[at + 2], 255);
				}
			}
		}
	}
}
