// Stand-in for Unity's rendering, plain: meshes and materials keep what they are given, renderers
// report world bounds, cameras give frustum planes and screen points, and Gizmos and GUI keep what
// they were asked to draw. Nothing is drawn on a screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		int[] indices = new int[0];
		MeshTopology topology = MeshTopology.Triangles;
		public Bounds bounds;

		public int vertexCount { get { return vertices.Length; } }
		public int[] triangles
		{
			get { return topology == MeshTopology.Triangles ? (int[])indices.Clone() : new int[0]; }
			set { indices = (int[])value.Clone(); topology = MeshTopology.Triangles; }
		}
		public void SetIndices(int[] newIndices, MeshTopology newTopology, int submesh) { indices = (int[])newIndices.Clone(); topology = newTopology; }
		public int[] GetIndices(int submesh) { return (int[])indices.Clone(); }
		public MeshTopology GetTopology(int submesh) { return topology; }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; indices = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		/// <summary>Each face's normal given to its vertices (triangles, or quads as two triangles).</summary>
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			int step = topology == MeshTopology.Quads ? 4 : topology == MeshTopology.Triangles ? 3 : 0;
			for (int i = 0; step > 0 && i + step <= indices.Length; i += step)
			{
				Vector3 face = Vector3.Cross(vertices[indices[i + 1]] - vertices[indices[i]], vertices[indices[i + 2]] - vertices[indices[i]]).normalized;
				// A vertex shared by several faces keeps only the normal of the last face that
				// lists it. Unity averages the normals of all faces that share the vertex.
				for (int k = 0; k < step; k++) n[indices[i + k]] = face;
			}
			normals = n;
		}
		internal Mesh Copy()
		{
			Mesh m = (Mesh)MemberwiseClone();
			m.destroyed = false;
			return m;
		}
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		/// <summary>One object per name.</summary>
		public static Shader Find(string name)
		{
			// Any name gives a shader, made on its first request. Unity returns null for a shader
			// it cannot find.
			if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		readonly Dictionary<string, Color> colorValues = new Dictionary<string, Color>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; colorValues = new Dictionary<string, Color>(source.colorValues); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color value) { colorValues[property] = value; }
		public Color GetColor(string property) { return colorValues.TryGetValue(property, out Color c) ? c : Color.white; }
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Object
	{
		/// <summary>
		/// Width, height and format are not kept, and ReadPixels and Apply do nothing. Unity's
		/// texture stores its size, ReadPixels copies pixels from the screen, and Apply uploads
		/// them.
		/// </summary>
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public sealed class MeshFilter : Component
	{
		Mesh shared;
		bool own;
		public Mesh sharedMesh { get { return shared; } set { shared = value; own = false; } }
		/// <summary>This filter's own copy of the shared mesh, made on first use.</summary>
		public Mesh mesh
		{
			get
			{
				if (shared != null && !own) { shared = shared.Copy(); own = true; }
				return shared;
			}
			set { shared = value; own = true; }
		}
	}

	public class Renderer : Component
	{
		bool enabledValue = true;
		Material shared;
		bool own;
		public bool castShadows = true;
		public bool receiveShadows = true;
		internal bool isVisible;

		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
		/// <summary>This renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (shared != null && !own) { shared = new Material(shared); own = true; }
				return shared;
			}
			set { shared = value; own = false; }
		}
		protected virtual Bounds LocalBounds { get { return new Bounds(); } }
		/// <summary>The local bounds turned into an axis-aligned box in world space.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBounds;
				Bounds world = new Bounds(transform.TransformPoint(local.min), Vector3.zero);
				for (int i = 0; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(new Vector3(
						(i & 1) == 0 ? local.min.x : local.max.x, (i & 2) == 0 ? local.min.y : local.max.y, (i & 4) == 0 ? local.min.z : local.max.z)));
				return world;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
		protected override Bounds LocalBounds { get { Mesh m = GetComponent<MeshFilter>()?.sharedMesh; return m != null ? m.bounds : new Bounds(); } }
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		protected override Bounds LocalBounds { get { return sharedMesh != null ? sharedMesh.bounds : new Bounds(); } }
	}

	public class SpriteRenderer : Renderer
	{
		/// <summary>The sprite's size in units, centred on the object (a placeholder for the sprite's art).</summary>
		public Vector2 size = new Vector2(1, 1);
		public Color color = Color.white;
		protected override Bounds LocalBounds { get { return new Bounds(Vector3.zero, size); } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = p - transform.position;
			float x = Vector3.Dot(v, transform.right), y = Vector3.Dot(v, transform.up), z = Vector3.Dot(v, transform.forward);
			float halfV = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), halfH = halfV * aspect;
			return new Vector3((x / (z * halfH) + 1) * 0.5f * Screen.width, (y / (z * halfV) + 1) * 0.5f * Screen.height, z);
		}

		internal Plane[] FrustumPlanes()
		{
			Vector3 pos = transform.position, f = transform.forward, u = transform.up, r = transform.right;
			float halfV = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), halfH = halfV * aspect;
			return new[]
			{
				new Plane(Vector3.Cross(u, f - r * halfH), pos),
				new Plane(Vector3.Cross(f + r * halfH, u), pos),
				new Plane(Vector3.Cross(f - u * halfV, r), pos),
				new Plane(Vector3.Cross(r, f + u * halfV), pos),
				new Plane(f, pos + f * nearClipPlane),
				new Plane(-f, pos + f * farClipPlane),
			};
		}
	}

	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes(Camera camera) { return camera.FrustumPlanes(); }
		/// <summary>False when the box lies wholly behind any plane.</summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				Vector3 far = bounds.center + Vector3.Scale(bounds.extents, new Vector3(Math.Sign(p.normal.x), Math.Sign(p.normal.y), Math.Sign(p.normal.z)));
				if (p.GetDistanceToPoint(far) < 0) return false;
			}
			return true;
		}
	}

	/// <summary>Keeps what it was asked to draw, for the editor's view.</summary>
	public static class Gizmos
	{
		public static readonly List<string> drawn = new List<string>();
		public static Color color = Color.white;
		public static void DrawWireCube(Vector3 center, Vector3 size) { drawn.Add("WireCube " + center + " " + size + " " + color); }
		public static void DrawWireSphere(Vector3 center, float radius) { drawn.Add("WireSphere " + center + " " + radius.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + color); }
		public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add("Line " + from + " " + to + " " + color); }
	}

	public class GUIContent { public string text; public GUIContent(string text) { this.text = text; } }
	public class GUIStyle
	{
		/// <summary>A fixed-width font: 7 by 16 pixels a character.</summary>
		public Vector2 CalcSize(GUIContent content) { return new Vector2(7 * (content.text ?? "").Length, 16); }
	}
	public class GUISkin { public GUIStyle label = new GUIStyle(); }

	/// <summary>Keeps the labels asked for in the current frame's OnGUI.</summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		public static GUISkin skin = new GUISkin();
		public static void Label(Rect position, string text)
		{
			drawn.Add(text + " @ " + string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F0}, {1:F0}, {2:F0}, {3:F0})", position.x, position.y, position.width, position.height));
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>Plays the clip, if there is one, from its start.</summary>
		public void Play() { playing = clip != null; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// This always marks the animation as playing, even with no clip, and isPlaying never goes
		/// back to false. Unity plays only when there is a default clip and stops at the clip's
		/// end; Unity's Rewind resets the playing animations, while the Rewind below does nothing.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Rewind() { }
	}

	public class ParticleEmitter : Component { public float maxEmission; }
	public class ParticleAnimator : Component
	{
		public Vector3 force;
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}
}
