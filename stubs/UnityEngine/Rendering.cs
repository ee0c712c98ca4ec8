// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, textures, meshes and particle systems that hold
// their state (colours, textures, offsets, particles); nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Renderers and mesh filters make a private copy of their shared material or mesh on first
	/// access and reuse it afterwards. Materials keep their properties in a dictionary keyed by
	/// name. Particle systems emit, age and move particles only when Advance is called, emitting at
	/// the emission rate while playing.
	/// </summary>
	public class Renderer : Component
	{
		private Material[] mySharedMaterials = new Material[0];
		[NonSerialized] private Material myInstance;

		public Material sharedMaterial
		{
			get { return mySharedMaterials.Length > 0 ? mySharedMaterials[0] : null; }
			set
			{
				if (mySharedMaterials.Length == 0) mySharedMaterials = new Material[1];
				mySharedMaterials[0] = value;
			}
		}

		// This renderer's own copy of its first material, made on first use ("name (Instance)").
		public Material material
		{
			get
			{
				Material lShared = sharedMaterial;
				if (lShared != null && ReferenceEquals(lShared, myInstance)) return myInstance;
				myInstance = lShared != null ? new Material(lShared) : new Material((Shader)null);
				myInstance.name = (lShared != null ? lShared.name : "Default-Diffuse") + " (Instance)";
				sharedMaterial = myInstance;
				return myInstance;
			}
			set { sharedMaterial = value; }
		}
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class LineRenderer : Renderer
	{
		private List<Vector3> myPositions = new List<Vector3>();

		public void SetVertexCount(int count)
		{
			count = Math.Max(0, count);
			while (myPositions.Count < count) myPositions.Add(Vector3.zero);
			if (myPositions.Count > count) myPositions.RemoveRange(count, myPositions.Count - count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= myPositions.Count) throw new ArgumentOutOfRangeException("index");
			myPositions[index] = position;
		}
	}

	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

		// Every name is known here (no shader is compiled).
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader lShader;
			// Unlike Unity, which gives null for a name it cannot find, each new name yields a new
			// Shader that later calls with that name share.
			if (!sShaders.TryGetValue(name, out lShader))
			{
				lShader = new Shader();
				lShader.name = name;
				sShaders[name] = lShader;
			}
			return lShader;
		}
	}

	public class Material : Object
	{
		private Dictionary<string, object> myProperties = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			name = shader != null ? shader.name : "";
		}

		public Material(Material source)
		{
			myProperties = new Dictionary<string, object>(source.myProperties);
			name = source.name;
		}

		public Color color { get { return Get("_Color", Color.white); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { myProperties["_MainTex"] = value; } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex#offset", Vector2.zero); } set { SetTextureOffset("_MainTex", value); } }

		private T Get<T>(string aKey, T aDefault)
		{
			object lValue;
			return myProperties.TryGetValue(aKey, out lValue) && lValue is T ? (T)lValue : aDefault;
		}

		public void SetColor(string propertyName, Color color) { myProperties[propertyName] = color; }
		public void SetVector(string propertyName, Vector4 vector) { myProperties[propertyName] = vector; }
		public void SetFloat(string propertyName, float value) { myProperties[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { myProperties[propertyName + "#offset"] = offset; }

		internal override Object CloneAsset()
		{
			Material lCopy = (Material)base.CloneAsset();
			lCopy.myProperties = new Dictionary<string, object>(myProperties);
			return lCopy;
		}
	}

	public class Texture : Object
	{
	}

	public sealed class Texture2D : Texture
	{
	}

	public sealed class Mesh : Object
	{
		private Vector2[] myUv = new Vector2[0];

		public Mesh() { name = ""; }

		public Vector2[] uv { get { return (Vector2[])myUv.Clone(); } set { myUv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }

		internal override Object CloneAsset()
		{
			Mesh lCopy = (Mesh)base.CloneAsset();
			lCopy.myUv = (Vector2[])myUv.Clone();
			return lCopy;
		}
	}

	public sealed class MeshFilter : Component
	{
		private Mesh mySharedMesh;
		[NonSerialized] private Mesh myInstance;

		public Mesh sharedMesh { get { return mySharedMesh; } set { mySharedMesh = value; } }

		// This filter's own copy of its mesh, made on first use.
		public Mesh mesh
		{
			get
			{
				if (mySharedMesh != null && ReferenceEquals(mySharedMesh, myInstance)) return myInstance;
				myInstance = mySharedMesh != null ? (Mesh)mySharedMesh.CloneAsset() : new Mesh();
				myInstance.name = (mySharedMesh != null ? mySharedMesh.name : "") + " Instance";
				mySharedMesh = myInstance;
				return myInstance;
			}
			set { mySharedMesh = value; }
		}
	}

	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float lifetime { get; set; }
		}

		private float myDuration = 5f;
		private float myStartLifetime = 5f;
		private float myStartSpeed = 5f;
		private float myEmissionRate = 10f;
		private int myMaxParticles = 1000;
		[NonSerialized] private List<Particle> myParticles = new List<Particle>();
		[NonSerialized] private bool myPlaying;
		[NonSerialized] private float myEmitDebt;

		// Read-only in Unity 4; settable here because systems are built in code.
		public float duration { get { return myDuration; } set { myDuration = value; } }
		public bool isPlaying { get { return myPlaying; } }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem lSystem in Systems(withChildren))
			{
				if (!lSystem.myPlaying) lSystem.myEmitDebt = 0f;
				lSystem.myPlaying = true;
			}
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem lSystem in Systems(withChildren)) lSystem.myPlaying = false; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem lSystem in Systems(withChildren)) lSystem.myParticles.Clear(); }

		private IEnumerable<ParticleSystem> Systems(bool aWithChildren)
		{
			if (!aWithChildren || myGameObject == null) return new ParticleSystem[] { this };
			return myGameObject.GetComponentsInChildren<ParticleSystem>(true);
		}

		public void Emit(int count)
		{
			for (int i = 0; i < count && myParticles.Count < myMaxParticles; i++)
			{
				// Every particle starts at the transform's position and moves straight along its
				// forward axis, with no randomness; Unity spreads particles over the emitter's
				// shape.
				Particle lParticle = new Particle();
				lParticle.position = transform.position;
				lParticle.velocity = transform.forward * myStartSpeed;
				lParticle.lifetime = myStartLifetime;
				myParticles.Add(lParticle);
			}
		}

		public int GetParticles(Particle[] particles)
		{
			int lCount = Math.Min(particles.Length, myParticles.Count);
			for (int i = 0; i < lCount; i++) particles[i] = myParticles[i];
			return lCount;
		}

		public void SetParticles(Particle[] particles, int size)
		{
			myParticles.Clear();
			for (int i = 0; i < size && i < particles.Length; i++) myParticles.Add(particles[i]);
		}

		// Ages and moves the particles, emits while playing (every system loops here).
		internal void Advance(float aDelta)
		{
			for (int i = myParticles.Count - 1; i >= 0; i--)
			{
				Particle lParticle = myParticles[i];
				lParticle.lifetime -= aDelta;
				if (lParticle.lifetime <= 0f)
				{
					myParticles.RemoveAt(i);
					continue;
				}
				lParticle.position += lParticle.velocity * aDelta;
				myParticles[i] = lParticle;
			}
			if (!myPlaying) return;
			myEmitDebt += myEmissionRate * aDelta;
			int lCount = (int)myEmitDebt;
			myEmitDebt -= lCount;
			Emit(lCount);
		}

		// Play on awake.
		internal override void EngineEnable()
		{
			Play(false);
		}

		internal override void EngineDisable()
		{
			myPlaying = false;
			myParticles.Clear();
		}
	}
}
