// Stand-in for the Unity engine's physics, navigation, particles and camera, kept plain: colliders are
// axis-aligned boxes, bodies fall to the ground at y = 0, agents walk straight, the camera looks down.
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		/// <summary>
		/// Bounds here follow position only, ignoring rotation and scale; Unity's collider bounds
		/// take both into account.
		/// </summary>
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.one * radius * 2); } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2;
		public bool isGrounded { get { return transform.position.y <= 0.001f; } }
		public override Bounds bounds { get { return new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2)); } }

		/// <summary>
		/// Move returns nothing here; Unity's returns CollisionFlags.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			if (p.y < 0) p.y = 0;
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;

		public void AddForce(Vector3 force) { velocity = velocity + force * Engine.fixedStep / mass; }

		// A body that falls to the ground stops there.
		internal void Fall(float dt)
		{
			if (useGravity) velocity.y -= 9.81f * dt;
			Vector3 p = transform.position + velocity * dt;
			if (p.y < 0) {
				p.y = 0;
				velocity = Vector3.zero;
			}
			transform.position = p;
		}
	}

	public static class Physics
	{
		static HashSet<long> ignoredLayers = new HashSet<long>();
		internal static HashSet<KeyValuePair<Collider, Collider>> overlaps = new HashSet<KeyValuePair<Collider, Collider>>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			long key = (long)System.Math.Min(layer1, layer2) << 32 | (uint)System.Math.Max(layer1, layer2);
			if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
		}

		static bool Ignored(Collider a, Collider b)
		{
			int l1 = a.gameObject.layer, l2 = b.gameObject.layer;
			return ignoredLayers.Contains((long)System.Math.Min(l1, l2) << 32 | (uint)System.Math.Max(l1, l2));
		}

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.Scene())
				foreach (Collider c in go.GetComponents<Collider>())
					if (c.enabled) all.Add(c);
			return all;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders()) {
				float d;
				// A box holding the ray's origin is hit at distance 0 here; Unity's
				// Physics.Raycast does not report colliders the ray starts inside.
				if (c.bounds.IntersectRay(ray, out d) && d < hit.distance)
					hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
			}
			return hit.collider != null;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.Scene())
				foreach (Rigidbody body in go.GetComponents<Rigidbody>()) body.Fall(dt);

			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					// Trigger messages need only one trigger here; Unity also needs a Rigidbody or
					// CharacterController on one side. Pairs with no trigger send nothing, where
					// Unity sends OnCollisionEnter.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !Ignored(a, b) && a.bounds.Intersects(b.bounds))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> pair in now)
				if (!overlaps.Contains(pair)) Touch(pair, "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> pair in overlaps)
				if (!now.Contains(pair) && all.Contains(pair.Key) && all.Contains(pair.Value)) Touch(pair, "OnTriggerExit");
			overlaps = now;

			foreach (GameObject go in Engine.Scene())
				foreach (ParticleSystem ps in go.GetComponents<ParticleSystem>())
					if (ps.isPlaying) ps.Hit(all);
		}

		static void Touch(KeyValuePair<Collider, Collider> pair, string message)
		{
			Engine.Send(pair.Key.gameObject, message, pair.Value);
			Engine.Send(pair.Value.gameObject, message, pair.Key);
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public Vector3 destination;
		bool hasDestination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}

		// Straight toward the destination on the ground, until within stoppingDistance.
		internal void Walk(float dt)
		{
			if (!enabled || !hasDestination) return;
			Vector3 to = destination - transform.position;
			to.y = 0;
			float distance = to.magnitude;
			if (distance <= stoppingDistance || distance < 1e-4f) return;
			transform.position = transform.position + to / distance * Mathf.Min(speed * dt, distance);
			transform.forward = to;
		}
	}

	public class ParticleSystem : Component
	{
		public float startSpeed, startLifetime;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		// Particles reach startSpeed × startLifetime along the system's forward and hit the colliders
		// there, other than those of its own object and the objects above it.
		internal void Hit(List<Collider> colliders)
		{
			float reach = startSpeed * startLifetime;
			if (reach <= 0 || !gameObject.activeInHierarchy) return;
			Ray ray = new Ray(transform.position, transform.forward);
			foreach (Collider c in colliders) {
				bool own = false;
				for (Transform t = transform; t != null; t = t.parent) own |= t == c.transform;
				float d;
				if (!own && c.bounds.IntersectRay(ray, out d) && d <= reach) Engine.Send(c.gameObject, "OnParticleCollision", gameObject);
			}
		}
	}

	/// <summary>A plain top-down orthographic camera: its own rotation, orthographicSize and the screen's aspect.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get {
				foreach (GameObject go in Engine.Scene()) {
					Camera c = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(local.x / (2 * halfWidth) + 0.5f, local.y / (2 * orthographicSize) + 0.5f, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 offset = new Vector3((position.x / Screen.width - 0.5f) * 2 * halfWidth, (position.y / Screen.height - 0.5f) * 2 * orthographicSize, 0);
			return new Ray(transform.position + transform.rotation * offset, transform.forward);
		}
	}
}

namespace UnityEngine
{
	public class Collision
	{
		public Transform transform;
	}
}
