// Stand-in for the engine's physics: a Rigidbody moves its transform by its velocity each fixed step;
// rays hit nothing and there are no collisions, since no scene geometry exists.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float angularDrag = 0.05f;
		public Vector3 centerOfMass;
		public bool isKinematic;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		internal void Step(float dt)
		{
			if (isKinematic) return;
			// Only velocity moves the body. No gravity or drag is applied, unlike a default
			// Rigidbody in Unity.
			transform.position = transform.position + velocity * dt;
			if (angularVelocity.sqrMagnitude > 0) transform.rotation = Quaternion.Euler(angularVelocity * (dt * Mathf.Rad2Deg)) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

		/// <summary>The layer's index; a name first asked for gets the next free user layer.</summary>
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			// Unity instead returns -1 for a layer name that is not defined.
			names.Add(layerName);
			return names.Count - 1;
		}
	}

	public static class Physics
	{
		static readonly HashSet<long> ignored = new HashSet<long>();

		/// <summary>
		/// Every overload misses and leaves any hit empty, unlike Unity, which tests the ray
		/// against scene colliders.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			long key = layer1 < layer2 ? ((long)layer1 << 32) | (uint)layer2 : ((long)layer2 << 32) | (uint)layer1;
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}
	}
}
