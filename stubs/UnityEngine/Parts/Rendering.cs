// Plain stand-in for Unity's rendering data: lights, renderers, meshes, materials, particle systems and
// the render and quality settings only hold what they are given; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }

	public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }

	public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
}

namespace UnityEngine
{
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public LightShadows shadows;
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		Dictionary<string, object> _properties = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			name = source.name;
			_properties = new Dictionary<string, object>(source._properties);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}


		public void SetColor(string name, Color value)
		{
			_properties[name] = value;
		}

		public Color GetColor(string name)
		{
			object v;
			return _properties.TryGetValue(name, out v) ? (Color)v : Color.white;
		}

		public void SetFloat(string name, float value)
		{
			_properties[name] = value;
		}

		public float GetFloat(string name)
		{
			object v;
			return _properties.TryGetValue(name, out v) ? (float)v : 0f;
		}

	}

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		// Unity hands out a copy of the shared mesh here; meshes are never changed, so it is the same.
		public Mesh mesh
		{
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		public bool receiveShadows = true;
		public bool useLightProbes = true;
		public ReflectionProbeUsage reflectionProbeUsage = ReflectionProbeUsage.BlendProbes;
		bool _instanced;

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new Material[] { value }; }
		}

		// As in Unity, the first use makes this renderer's own copies of its shared materials.
		public Material[] materials
		{
			get
			{
				if (!_instanced)
				{
					for (int i = 0; i < sharedMaterials.Length; i++)
					{
						sharedMaterials[i] = sharedMaterials[i] != null ? new Material(sharedMaterials[i]) : null;
					}
					_instanced = true;
				}
				return sharedMaterials;
			}
			set
			{
				sharedMaterials = (Material[])value.Clone();
				_instanced = true;
			}
		}

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { sharedMaterial = value; }
		}

		// The mesh's bounds placed and scaled by the transform (rotation ignored).
		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				Bounds b = f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
				return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, transform.lossyScale));
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public float duration = 5f;
		public bool loop = true;
		public float time;
		bool _playing;

		public bool isPlaying { get { return _playing; } }
		public bool isStopped { get { return !_playing; } }

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Family(withChildren))
			{
				p._playing = true;
				p.time = 0f;
			}
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem p in Family(withChildren))
			{
				p._playing = false;
			}
		}

		ParticleSystem[] Family(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
		}

		void OnEnable()
		{
			if (playOnAwake)
			{
				Play(false);
			}
		}

		void Update()
		{
			if (_playing)
			{
				time += Time.deltaTime;
				if (time >= duration)
				{
					if (loop && duration > 0f)
					{
						time %= duration;
					}
					else
					{
						_playing = false;
					}
				}
			}
		}
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public sealed class RenderSettings
	{
		public static AmbientMode ambientMode;
		public static Color ambientSkyColor;
		public static Color ambientEquatorColor;
		public static Color ambientGroundColor;
		public static float ambientIntensity = 1f;
		public static Material skybox;

		// Unity's ambientLight is the sky colour under another name.
		public static Color ambientLight
		{
			get { return ambientSkyColor; }
			set { ambientSkyColor = value; }
		}
	}

	public sealed class QualitySettings
	{
		public static int antiAliasing;
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
	}
}
