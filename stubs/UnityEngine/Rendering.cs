// Stand-in for the engine's Renderer, Camera, GUIText and GUITexture: plain state; the camera maps world and screen points with a plain projection.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		Material instance;

		public Material sharedMaterial { get { return shared; } set { shared = value; instance = null; } }

		/// <summary>The renderer's own copy of its material, made on first use, as the engine does.</summary>
		public Material material
		{
			get
			{
				if (instance == null)
				{
					instance = shared != null ? new Material(shared) : new Material((Shader)null);
					instance.name = (shared != null ? shared.name : "Default-Material") + " (Instance)";
					shared = instance;
				}
				return instance;
			}
			set { shared = instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float[] layerCullDistances = new float[32];
		float aspectValue = -1;

		public float aspect
		{
			get { return aspectValue > 0 ? aspectValue : (float)pixelWidth / pixelHeight; }
			set { aspectValue = value; }
		}

		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

		public static Camera main
		{
			get
			{
				Camera[] all = (Camera[])Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o);
				foreach (Camera c in all) if (c.enabled && c.tag == "MainCamera") return c;
				// With no enabled camera tagged MainCamera, this falls back to the first camera
				// found, unlike Unity, which returns null.
				return all.Length > 0 ? all[0] : null;
			}
		}

		float PixelsPerUnit(float depthZ)
		{
			if (orthographic) return pixelHeight * 0.5f / orthographicSize;
			return pixelHeight * 0.5f / (Mathf.Max(depthZ, 1e-4f) * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float k = PixelsPerUnit(local.z);
			return new Vector3(rect.x * Screen.width + pixelWidth * 0.5f + local.x * k, rect.y * Screen.height + pixelHeight * 0.5f + local.y * k, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float k = PixelsPerUnit(s.z);
			Vector3 local = new Vector3((s.x - rect.x * Screen.width - pixelWidth * 0.5f) / k, (s.y - rect.y * Screen.height - pixelHeight * 0.5f) / k, s.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward);
			Vector3 through = ScreenToWorldPoint(new Vector3(s.x, s.y, 1));
			return new Ray(transform.position, through - transform.position);
		}
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		Material mat;
		public Material material { get { if (mat == null) mat = new Material((Shader)null); return mat; } set { mat = value; } }
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Texture texture;
	}
}
