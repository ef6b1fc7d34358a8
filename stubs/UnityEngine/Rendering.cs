// Stand-in for the Unity 4 engine's cameras, renderers, textures, GUI elements (GUITexture, GUIText), colliders and Physics.Raycast.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// A new camera here defaults to orthographic, unlike Unity, where a camera created by
		/// AddComponent is perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float depth;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera[] allCameras
		{
			get { return Engine.Objects().Where(o => o.activeInHierarchy).Select(o => o.camera).Where(c => c != null && c.enabled).ToArray(); }
		}
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { Rect r = pixelRect; return r.height > 0 ? r.width / r.height : 1; } }
		float HalfHeight(float depthZ) { return orthographic ? orthographicSize : depthZ * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Rect r = pixelRect;
			float vx = ((p.x - r.x) / r.width) * 2 - 1, vy = ((p.y - r.y) / r.height) * 2 - 1;
			Quaternion q = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + q * new Vector3(vx * orthographicSize * aspect, vy * orthographicSize, 0), q * Vector3.forward);
			float h = HalfHeight(1);
			return new Ray(transform.position, q * new Vector3(vx * h * aspect, vy * h, 1));
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float h = HalfHeight(l.z);
			if (h == 0) h = 1e-6f;
			return new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w); Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// A placeholder image: its size comes from the PNG header, every pixel is opaque white.
		internal static Texture2D FromBytes(string name, byte[] data)
		{
			int w = 1, h = 1;
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			return new Texture2D(Math.Max(w, 1), Math.Max(h, 1)) { name = name };
		}
		public Color GetPixel(int x, int y) { return Color.white; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		/// <summary>
		/// The property name is ignored in this stub and every call sets the main texture offset,
		/// unlike Unity, which sets the named texture property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
	}

	public class Font : Object { public Material material = new Material(); }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_material;
		public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
		/// <summary>
		/// The box here is the transform's position and lossy scale, unlike Unity, which gives the
		/// world bounds of the rendered mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		internal override void OnCloned() { if (m_material != null) m_material = (Material)m_material.ShallowCopy(); }
	}
	public class MeshRenderer : Renderer { }

	public class Light : Behaviour { }

	public class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect() { return new Rect(); }
		public Rect GetScreenRect(Camera camera) { return GetScreenRect(); }
		public bool HitTest(Vector3 screenPosition)
		{
			return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
		}
		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public const float CharWidth = 0.5f;
		public string text = "";
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public Font font = new Font();
		public Material material = new Material();
		public Vector2 pixelOffset;
		// A plain measure: the longest line's length x font size x a fixed factor, and one font size per line.
		public override Rect GetScreenRect()
		{
			string[] lines = (text ?? "").Split('\n');
			int size = fontSize > 0 ? fontSize : 16;
			float w = lines.Max(l => l.Length) * size * CharWidth, h = lines.Length * size;
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - h, w, h);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Intersect(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		/// <summary>
		/// As with Renderer.bounds, this stub builds the box from position and lossy scale, unlike
		/// Unity, which gives the world bounds of the collider's shape.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool Intersect(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = 2;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < mins[i] - 1e-6f || os[i] > maxs[i] + 1e-6f) return false; continue; }
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax + 1e-6f) return false;
			}
			float t = tmin >= 0 ? tmin : tmax;
			if (t < 0 || float.IsInfinity(t)) return false;
			Vector3 lp = o + d * t;
			Vector3 n = new Vector3(Frac(lp.x, min.x, size.x), Frac(lp.y, min.y, size.y), Frac(lp.z, min.z, size.z));
			hit.collider = this;
			hit.point = ray.GetPoint(t);
			hit.distance = t;
			hit.textureCoord = axis == 0 ? new Vector2(n.z, n.y) : axis == 1 ? new Vector2(n.x, n.z) : new Vector2(n.x, n.y);
			return true;
		}
		static float Frac(float v, float min, float size) { return size == 0 ? 0.5f : Mathf.Clamp((v - min) / size, 0, 1); }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			RaycastHit[] all = RaycastAll(ray, distance, layerMask);
			hit = all.Length > 0 ? all[0] : new RaycastHit();
			return all.Length > 0;
		}
		// Every enabled collider on an active object of a layer the mask lets through, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.Objects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.GetComponents(typeof(Collider)))
				{
					RaycastHit h;
					if (c.enabled && c.Intersect(ray, out h) && h.distance <= distance) hits.Add(h);
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
