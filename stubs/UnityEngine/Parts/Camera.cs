// Plain stand-in for Unity's cameras and textures: projections for screen/world conversions, a Render
// that fills the target texture with the background colour, and textures that hold pixels and encode
// to PNG through StbImageWriteSharp.
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }

	public enum TextureFormat { RGB24 = 3, RGB565 = 7 }

	public enum RenderTextureFormat { Default = 7 }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture;
		float _aspect;

		// The first active, enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Live(typeof(Camera)))
				{
					if (c.enabled && c.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return null;
			}
		}

		// Width over height of the screen unless set.
		public float aspect
		{
			get { return _aspect > 0f ? _aspect : (float)Screen.width / Screen.height; }
			set { _aspect = value; }
		}

		// Half the view's height at a depth in front of the camera.
		float HalfHeight(float z)
		{
			return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(l.z);
			return new Vector3((l.x / (h * aspect) + 1f) * 0.5f * Screen.width, (l.y / h + 1f) * 0.5f * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 l = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}

		public void Render()
		{
			if (targetTexture != null)
			{
				Color[] p = targetTexture.Pixels;
				for (int i = 0; i < p.Length; i++)
				{
					p[i] = backgroundColor;
				}
			}
		}
	}

	public class RenderTexture : Texture
	{
		Color[] _pixels;

		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
		{
			this.width = width;
			this.height = height;
		}

		internal Color[] Pixels
		{
			get
			{
				Create();
				return _pixels;
			}
		}

		public bool Create()
		{
			if (_pixels == null || _pixels.Length != width * height)
			{
				_pixels = new Color[width * height];
			}
			return true;
		}
	}

	public class Texture2D : Texture
	{
		public TextureFormat format;
		Color[] _pixels;

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			format = textureFormat;
			_pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
			{
				_pixels[y * width + x] = color;
			}
		}

		// Copies a rectangle of RenderTexture.active (rows from the bottom, as in Unity) to (destX, destY).
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			RenderTexture rt = RenderTexture.active;
			if (rt == null)
			{
				return;
			}
			Color[] src = rt.Pixels;
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y;
					if (sx < rt.width && sy < rt.height)
					{
						SetPixel(destX + x, destY + y, src[sy * rt.width + sx]);
					}
				}
			}
		}

		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
		{
		}

		public byte[] EncodeToPNG()
		{
			bool rgb = format == TextureFormat.RGB24 || format == TextureFormat.RGB565;
			int n = rgb ? 3 : 4, i = 0;
			byte[] data = new byte[width * height * n];
			for (int y = height - 1; y >= 0; y--)
			{
				for (int x = 0; x < width; x++)
				{
					Color c = _pixels[y * width + x];
					float[] v = { c.r, c.g, c.b, c.a };
					for (int k = 0; k < n; k++)
					{
						data[i++] = (byte)Mathf.Clamp(Mathf.RoundToInt(v[k] * 255f), 0, 255);
					}
				}
			}
			using (MemoryStream png = new MemoryStream())
			{
				new ImageWriter().WritePng(data, width, height, rgb ? ColorComponents.RedGreenBlue : ColorComponents.RedGreenBlueAlpha, png);
				return png.ToArray();
			}
		}
	}
}
