// Plain stand-in for Unity's rendering data: lights, renderers, meshes, materials, particle systems and
// the render and quality settings only hold what they are given; nothing is drawn.
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1 }

	public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1 }

	public enum AmbientMode { Flat = 3 }
}

namespace UnityEngine
{
	public enum LightType { Directional = 1, Point = 2 }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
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

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			name = source.name;
		}
	}

	public class Mesh : Object
	{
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
		public Material[] sharedMaterials = new Material[0];
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		public bool receiveShadows = true;
		public bool useLightProbes = true;
		public ReflectionProbeUsage reflectionProbeUsage = ReflectionProbeUsage.BlendProbes;
		bool _instanced;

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
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public float duration = 5f;
		public bool loop = true;
		public float time;
		bool _playing;

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Family(withChildren))
			{
				p._playing = true;
				p.time = 0f;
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
}
