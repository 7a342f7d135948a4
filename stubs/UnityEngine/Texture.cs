// Stand-in for the UnityEngine game engine: textures with real pixels (bottom row first, as the
// engine keeps them), PNG encoding and JPG/PNG decoding through StbImageWriteSharp and
// StbImageSharp, and WWW, a real GET through HttpClient (so http_proxy applies) or a file: read.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine {
	public enum TextureFormat { ARGB32 }
	public enum FilterMode { Point, Bilinear }
	public enum ThreadPriority { Low }

	public class Texture : Object {
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture {
		Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public Color[] GetPixels() { return GetPixels(0, 0, width, height); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			Color[] block = new Color[blockWidth * blockHeight];
			for(int j = 0; j < blockHeight; j++) Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) {
			for(int j = 0; j < blockHeight; j++) Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
		}

		/// <summary>
		/// Does nothing in this stub, as pixels are read straight from the array; Unity's Apply
		/// uploads the changed pixels to the graphics card.
		/// </summary>
		public void Apply(bool updateMipmaps = true) { }

		public byte[] EncodeToPNG() {
			byte[] rgba = new byte[width * height * 4];
			for(int i = 0; i < pixels.Length; i++) {
				Color c = pixels[(height - 1 - i / width) * width + i % width];
				float[] channels = { c.r, c.g, c.b, c.a };
				for(int k = 0; k < 4; k++) rgba[i * 4 + k] = (byte)Math.Round(Math.Clamp(channels[k], 0f, 1f) * 255);
			}
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}

		internal static Texture2D Decode(byte[] data) {
			ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			Texture2D t = new Texture2D(image.Width, image.Height);
			byte[] d = image.Data;
			for(int i = 0; i < t.pixels.Length; i++) {
				t.pixels[(t.height - 1 - i / t.width) * t.width + i % t.width] = new Color(d[i * 4] / 255f, d[i * 4 + 1] / 255f, d[i * 4 + 2] / 255f, d[i * 4 + 3] / 255f);
			}
			return t;
		}
	}

	public class Sprite : Object {
		public Texture2D texture;

		/// <summary>
		/// The rect and pivot are ignored here, so the sprite always covers the whole texture,
		/// while Unity cuts the sprite from rect.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			Sprite s = new Sprite();
			s.texture = texture;
			return s;
		}
	}

	public class WWW {
		public string url;
		public string error;
		public ThreadPriority threadPriority;
		byte[] bytes;
		Task task;

		public WWW(string url) {
			this.url = url;
			task = Task.Factory.StartNew(() => {
				try {
					if(url.StartsWith("file:")) {
						bytes = File.ReadAllBytes(url.Substring(5));
						return;
					}
					using(HttpClient client = new HttpClient()) {
						HttpResponseMessage response = client.GetAsync(url).Result;
						bytes = response.Content.ReadAsByteArrayAsync().Result;
						if(!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch(Exception e) {
					error = e.GetBaseException().Message;
				}
			}, TaskCreationOptions.LongRunning);
		}

		public bool isDone { get { return task.IsCompleted; } }

		public string text { get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture {
			get {
				try {
					return Texture2D.Decode(bytes);
				}
				catch {
					return null;
				}
			}
		}
	}
}
