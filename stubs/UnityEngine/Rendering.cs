// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, textures, meshes and particle systems that hold
// their state (colours, textures, offsets, particles); nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private bool myEnabled = true;
		private Material[] mySharedMaterials = new Material[0];
		[NonSerialized] private Material myInstance;

		public bool enabled { get { return myEnabled; } set { myEnabled = value; } }
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; }
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapTilingOffset { get; set; }
		public bool isVisible { get { return myEnabled && myGameObject != null && myGameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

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

		public Material[] sharedMaterials
		{
			get { return (Material[])mySharedMaterials.Clone(); }
			set { mySharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material[] materials
		{
			get
			{
				if (mySharedMaterials.Length == 0) return new Material[] { material };
				Material lFirst = material;
				Material[] lResult = (Material[])mySharedMaterials.Clone();
				lResult[0] = lFirst;
				return lResult;
			}
			set { sharedMaterials = value; }
		}
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class LineRenderer : Renderer
	{
		private List<Vector3> myPositions = new List<Vector3>();
		private bool myUseWorldSpace = true;

		public bool useWorldSpace { get { return myUseWorldSpace; } set { myUseWorldSpace = value; } }
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;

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

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

		// Not in Unity 4: the stand-in's view of the points.
		public Vector3[] Positions { get { return myPositions.ToArray(); } }
		public int VertexCount { get { return myPositions.Count; } }
	}

	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

		// Every name is known here (no shader is compiled).
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader lShader;
			if (!sShaders.TryGetValue(name, out lShader))
			{
				lShader = new Shader();
				lShader.name = name;
				sShaders[name] = lShader;
			}
			return lShader;
		}

		public bool isSupported { get { return true; } }
		public int renderQueue { get; set; } = 2000;
	}

	public class Material : Object
	{
		private Shader myShader;
		private Dictionary<string, object> myProperties = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			myShader = shader;
			name = shader != null ? shader.name : "";
		}

		public Material(Material source)
		{
			myShader = source.myShader;
			myProperties = new Dictionary<string, object>(source.myProperties);
			renderQueue = source.renderQueue;
			name = source.name;
		}

		public Material(string contents) { name = ""; }

		public Shader shader { get { return myShader; } set { myShader = value; } }
		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		private T Get<T>(string aKey, T aDefault)
		{
			object lValue;
			return myProperties.TryGetValue(aKey, out lValue) && lValue is T ? (T)lValue : aDefault;
		}

		public bool HasProperty(string propertyName) { return true; }
		public void SetColor(string propertyName, Color color) { myProperties[propertyName] = color; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetVector(string propertyName, Vector4 vector) { myProperties[propertyName] = vector; }
		public Vector4 GetVector(string propertyName)
		{
			object lValue;
			if (myProperties.TryGetValue(propertyName, out lValue) && lValue is Color) return (Color)lValue;
			return Get(propertyName, Vector4.zero);
		}
		public void SetFloat(string propertyName, float value) { myProperties[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetInt(string propertyName, int value) { myProperties[propertyName] = (float)value; }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
		public void SetTexture(string propertyName, Texture texture) { myProperties[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { myProperties[propertyName + "#offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "#offset", Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 scale) { myProperties[propertyName + "#scale"] = scale; }
		public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "#scale", Vector2.one); }
		public void CopyPropertiesFromMaterial(Material mat) { if (mat != null) myProperties = new Dictionary<string, object>(mat.myProperties); }

		internal override Object CloneAsset()
		{
			Material lCopy = (Material)base.CloneAsset();
			lCopy.myProperties = new Dictionary<string, object>(myProperties);
			return lCopy;
		}
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		DXT1 = 10,
		DXT5 = 12,
		PVRTC_RGB2 = 30,
		PVRTC_RGBA2 = 31,
		PVRTC_RGB4 = 32,
		PVRTC_RGBA4 = 33,
		ETC_RGB4 = 34
	}

	public class Texture : Object
	{
		internal int myWidth = 2;
		internal int myHeight = 2;

		public virtual int width { get { return myWidth; } set { myWidth = value; } }
		public virtual int height { get { return myHeight; } set { myHeight = value; } }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
	}

	public sealed class Texture2D : Texture
	{
		private Color[] myPixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			myWidth = Math.Max(1, width);
			myHeight = Math.Max(1, height);
			this.format = format;
			myPixels = new Color[myWidth * myHeight];
		}

		public TextureFormat format { get; private set; }
		public int mipmapCount { get { return 1; } }

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < myWidth && y < myHeight) myPixels[y * myWidth + x] = color;
		}

		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, myWidth - 1);
			y = Mathf.Clamp(y, 0, myHeight - 1);
			return myPixels[y * myWidth + x];
		}

		public Color[] GetPixels() { return (Color[])myPixels.Clone(); }

		public void SetPixels(Color[] colors)
		{
			if (colors != null) Array.Copy(colors, myPixels, Math.Min(colors.Length, myPixels.Length));
		}

		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		public bool Resize(int width, int height)
		{
			myWidth = Math.Max(1, width);
			myHeight = Math.Max(1, height);
			myPixels = new Color[myWidth * myHeight];
			return true;
		}

		// No image decoding here: the data is accepted and the size is kept.
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public byte[] EncodeToPNG() { return new byte[0]; }

		internal override Object CloneAsset()
		{
			Texture2D lCopy = (Texture2D)base.CloneAsset();
			lCopy.myPixels = (Color[])myPixels.Clone();
			return lCopy;
		}
	}

	public sealed class Mesh : Object
	{
		private Vector3[] myVertices = new Vector3[0];
		private Vector3[] myNormals = new Vector3[0];
		private Vector2[] myUv = new Vector2[0];
		private Vector2[] myUv2 = new Vector2[0];
		private Color[] myColors = new Color[0];
		private int[] myTriangles = new int[0];

		public Mesh() { name = ""; }

		// Arrays are copies, as in Unity: assign them back after changing them.
		public Vector3[] vertices { get { return (Vector3[])myVertices.Clone(); } set { myVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])myNormals.Clone(); } set { myNormals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])myUv.Clone(); } set { myUv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public Vector2[] uv2 { get { return (Vector2[])myUv2.Clone(); } set { myUv2 = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])myColors.Clone(); } set { myColors = value == null ? new Color[0] : (Color[])value.Clone(); } }
		public int[] triangles { get { return (int[])myTriangles.Clone(); } set { myTriangles = value == null ? new int[0] : (int[])value.Clone(); } }
		public int vertexCount { get { return myVertices.Length; } }
		public Bounds bounds { get; set; }

		public void Clear()
		{
			myVertices = new Vector3[0];
			myNormals = new Vector3[0];
			myUv = new Vector2[0];
			myUv2 = new Vector2[0];
			myColors = new Color[0];
			myTriangles = new int[0];
		}

		public void RecalculateBounds()
		{
			if (myVertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds lBounds = new Bounds(myVertices[0], Vector3.zero);
			foreach (Vector3 lVertex in myVertices) lBounds.Encapsulate(lVertex);
			bounds = lBounds;
		}

		public void RecalculateNormals() { myNormals = new Vector3[myVertices.Length]; }
		public void MarkDynamic() { }
		public void Optimize() { }

		internal override Object CloneAsset()
		{
			Mesh lCopy = (Mesh)base.CloneAsset();
			lCopy.myVertices = (Vector3[])myVertices.Clone();
			lCopy.myNormals = (Vector3[])myNormals.Clone();
			lCopy.myUv = (Vector2[])myUv.Clone();
			lCopy.myUv2 = (Vector2[])myUv2.Clone();
			lCopy.myColors = (Color[])myColors.Clone();
			lCopy.myTriangles = (int[])myTriangles.Clone();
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
			public float startLifetime { get; set; }
			public float size { get; set; }
			public float rotation { get; set; }
			public float angularVelocity { get; set; }
			public Color32 color { get; set; }
			public float randomValue { get; set; }
		}

		private float myDuration = 5f;
		private bool myLoop = true;
		private bool myPlayOnAwake = true;
		private float myStartLifetime = 5f;
		private float myStartSpeed = 5f;
		private float myStartSize = 1f;
		private Color myStartColor = Color.white;
		private float myEmissionRate = 10f;
		private bool myEnableEmission = true;
		private float myPlaybackSpeed = 1f;
		private int myMaxParticles = 1000;
		[NonSerialized] private List<Particle> myParticles = new List<Particle>();
		[NonSerialized] private bool myPlaying;
		[NonSerialized] private bool myPaused;
		[NonSerialized] private float myTime;
		[NonSerialized] private float myEmitDebt;

		// Read-only in Unity 4; settable here because systems are built in code.
		public float duration { get { return myDuration; } set { myDuration = value; } }
		public bool loop { get { return myLoop; } set { myLoop = value; } }
		public bool playOnAwake { get { return myPlayOnAwake; } set { myPlayOnAwake = value; } }
		public float startDelay { get; set; }
		public float startLifetime { get { return myStartLifetime; } set { myStartLifetime = value; } }
		public float startSpeed { get { return myStartSpeed; } set { myStartSpeed = value; } }
		public float startSize { get { return myStartSize; } set { myStartSize = value; } }
		public Color startColor { get { return myStartColor; } set { myStartColor = value; } }
		public float startRotation { get; set; }
		public float emissionRate { get { return myEmissionRate; } set { myEmissionRate = value; } }
		public bool enableEmission { get { return myEnableEmission; } set { myEnableEmission = value; } }
		public float playbackSpeed { get { return myPlaybackSpeed; } set { myPlaybackSpeed = value; } }
		public float gravityModifier { get; set; }
		public int maxParticles { get { return myMaxParticles; } set { myMaxParticles = value; } }
		public float time { get { return myTime; } set { myTime = value; } }
		public int particleCount { get { return myParticles.Count; } }
		public bool isPlaying { get { return myPlaying && !myPaused; } }
		public bool isPaused { get { return myPaused; } }
		public bool isStopped { get { return !myPlaying && !myPaused && myParticles.Count == 0; } }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem lSystem in Systems(withChildren))
			{
				if (lSystem.myPaused) lSystem.myPaused = false;
				else if (!lSystem.myPlaying) { lSystem.myTime = 0f; lSystem.myEmitDebt = 0f; }
				lSystem.myPlaying = true;
			}
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem lSystem in Systems(withChildren)) { lSystem.myPlaying = false; lSystem.myPaused = false; } }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (ParticleSystem lSystem in Systems(withChildren)) if (lSystem.myPlaying) lSystem.myPaused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem lSystem in Systems(withChildren)) lSystem.myParticles.Clear(); }
		public bool IsAlive() { return IsAlive(true); }

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem lSystem in Systems(withChildren)) if (lSystem.myPlaying || lSystem.myParticles.Count > 0) return true;
			return false;
		}

		private IEnumerable<ParticleSystem> Systems(bool aWithChildren)
		{
			if (!aWithChildren || myGameObject == null) return new ParticleSystem[] { this };
			return myGameObject.GetComponentsInChildren<ParticleSystem>(true);
		}

		public void Emit(int count)
		{
			for (int i = 0; i < count && myParticles.Count < myMaxParticles; i++)
			{
				Particle lParticle = new Particle();
				lParticle.position = transform.position;
				lParticle.velocity = transform.forward * myStartSpeed;
				lParticle.lifetime = myStartLifetime;
				lParticle.startLifetime = myStartLifetime;
				lParticle.size = myStartSize;
				lParticle.color = myStartColor;
				lParticle.randomValue = Random.value;
				myParticles.Add(lParticle);
			}
		}

		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color)
		{
			Particle lParticle = new Particle();
			lParticle.position = position;
			lParticle.velocity = velocity;
			lParticle.size = size;
			lParticle.lifetime = lifetime;
			lParticle.startLifetime = lifetime;
			lParticle.color = color;
			myParticles.Add(lParticle);
		}

		public void Emit(Particle particle) { myParticles.Add(particle); }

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

		public void Simulate(float t) { Advance(t); }

		// Ages and moves the particles, emits while playing, ends a non-looping system after its duration.
		internal void Advance(float aDelta)
		{
			if (myPaused) return;
			float lDelta = aDelta * myPlaybackSpeed;
			for (int i = myParticles.Count - 1; i >= 0; i--)
			{
				Particle lParticle = myParticles[i];
				lParticle.lifetime -= lDelta;
				if (lParticle.lifetime <= 0f)
				{
					myParticles.RemoveAt(i);
					continue;
				}
				lParticle.position += lParticle.velocity * lDelta;
				myParticles[i] = lParticle;
			}
			if (!myPlaying) return;
			myTime += lDelta;
			bool lEmitting = myLoop || myTime < myDuration;
			if (lEmitting && myEnableEmission && myEmissionRate > 0f)
			{
				myEmitDebt += myEmissionRate * lDelta;
				int lCount = (int)myEmitDebt;
				myEmitDebt -= lCount;
				Emit(lCount);
			}
			if (!myLoop && myTime >= myDuration && myParticles.Count == 0) myPlaying = false;
		}

		internal override void EngineEnable()
		{
			if (myPlayOnAwake) Play(false);
		}

		internal override void EngineDisable()
		{
			myPlaying = false;
			myPaused = false;
			myParticles.Clear();
		}
	}
}
