// Stand-in for the Unity engine (UnityEngine...): components that hold state (animator, particles, audio, camera, canvas, colliders, renderers) and gradients. Not the engine; no drawing or sound.
using System.Collections.Generic;

namespace UnityEngine
{
	// Keeps its parameters; no animation runs.
	public class Animator : Behaviour
	{
		private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		private readonly Dictionary<int, int> ints = new Dictionary<int, int>();
		private readonly HashSet<int> triggers = new HashSet<int>();

		public static int StringToHash(string name)
		{
			unchecked
			{
				int hash = (int)2166136261;
				foreach (char c in name)
				{
					hash = (hash ^ c) * 16777619;
				}
				return hash;
			}
		}

		/// <summary>
		/// A trigger stays set until ResetTrigger or Rebind, since no transition here ever consumes
		/// it as the engine's would.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(StringToHash(name)); }
		public void ResetTrigger(string name) { triggers.Remove(StringToHash(name)); }
		public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { bools[id] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(StringToHash(name), out bool v) && v; }
		public void SetInteger(string name, int value) { ints[StringToHash(name)] = value; }
		public void Play(string stateName) { }
		public void Play(int stateNameHash) { }

		public void Rebind()
		{
			bools.Clear();
			ints.Clear();
			triggers.Clear();
		}
	}

	public class ParticleSystem : Component
	{
		internal ParticleSystem.MinMaxGradient colorOverLifetimeColor = new Gradient();
		public float playbackSpeed { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		// Like the engine's modules: a handle whose setters write through to its particle system.
		public struct ColorOverLifetimeModule
		{
			private readonly ParticleSystem system;
			internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }
			public MinMaxGradient color { get { return system.colorOverLifetimeColor; } set { system.colorOverLifetimeColor = value; } }
		}

		public struct MinMaxGradient
		{
			public Gradient gradient;
			public MinMaxGradient(Gradient gradient) { this.gradient = gradient; }
			public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	public class Gradient
	{
		public GradientColorKey[] colorKeys { get; set; } = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		public GradientAlphaKey[] alphaKeys { get; set; } = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = (GradientColorKey[])colorKeys.Clone();
			this.alphaKeys = (GradientAlphaKey[])alphaKeys.Clone();
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying turns true only with a clip set and stays so until Stop, since no clip ever
		/// ends here.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;

		// The screen centre looks at the camera's position; the view height at the point's depth spans the screen height.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Ignores the camera's rotation, unlike the engine. For example, orthographic size 5
			// on a 1920x1080 screen gives 10/1080 units per pixel, so pixel (1920, 540) lies about
			// 8.89 units right of the camera.
			float halfHeight = orthographic ? orthographicSize : position.z * System.MathF.Tan(fieldOfView * 0.5f * System.MathF.PI / 180f);
			float unitsPerPixel = Screen.height > 0 ? 2f * halfHeight / Screen.height : 0f;
			Vector3 origin = transform.position;
			return new Vector3(origin.x + (position.x - Screen.width * 0.5f) * unitsPerPixel, origin.y + (position.y - Screen.height * 0.5f) * unitsPerPixel, origin.z + position.z);
		}
	}

	public class Canvas : Behaviour
	{
		public string sortingLayerName { get; set; } = "Default";
		public bool overrideSorting { get; set; }
		public int sortingOrder { get; set; }
		public Camera worldCamera { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public bool blocksRaycasts { get; set; } = true;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// Moves by the full motion, with none of the engine's collision handling.
		/// </summary>
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public class Rigidbody : Component
	{
	}

	// Reading material gives the renderer its own copy of the shared one, as in the engine.
	public class Renderer : Component
	{
		private Material[] own;
		public bool enabled { get; set; } = true;
		public Material[] sharedMaterials { get; set; } = new Material[0];
		public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { sharedMaterials = new Material[] { value }; own = null; } }
		public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { sharedMaterial = value; } }

		public Material[] materials
		{
			get
			{
				if (own == null)
				{
					own = new Material[sharedMaterials.Length == 0 ? 1 : sharedMaterials.Length];
					for (int i = 0; i < own.Length; i++)
					{
						own[i] = i < sharedMaterials.Length && sharedMaterials[i] != null ? new Material(sharedMaterials[i]) : new Material();
					}
					sharedMaterials = own;
				}
				return own;
			}
			set { sharedMaterials = value; own = null; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class TrailRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
}
