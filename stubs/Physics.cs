// Stand-in for the Unity engine's physics and mouse input: sphere colliders around their objects' positions,
// rigid bodies that fall under gravity, OnCollisionEnter when a body first touches another collider, raycasts,
// and the mouse button held during a click.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A sphere around its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public bool useGravity;
		public Vector3 velocity, angularVelocity;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders() => Engine.Objects().Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToArray();

		/// <summary>The nearest collider that the ray meets within maxDistance; one that holds the origin is not met.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float nearest = float.PositiveInfinity;
			foreach (Collider collider in Colliders())
			{
				Vector3 toCentre = collider.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float inside = collider.radius * collider.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
				float distance = along - MathF.Sqrt(MathF.Max(inside, 0));
				if (inside < 0 || distance < 0 || distance > maxDistance || distance >= nearest)
					continue;
				nearest = distance;
				hitInfo.point = ray.origin + ray.direction * distance;
				hitInfo.normal = (hitInfo.point - collider.transform.position).normalized;
				hitInfo.transform = collider.transform;
			}
			return hitInfo.transform != null;
		}

		/// <summary>Moves the bodies one frame, gravity pulling those that use it, then sends OnCollisionEnter to both
		/// objects of each pair that has just begun to touch, where at least one of them is a body.</summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody body in Engine.Objects().Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
			{
				if (body.useGravity)
					body.velocity = body.velocity + new Vector3(0, -9.81f * dt, 0);
				body.transform.position = body.transform.position + body.velocity * dt;
			}
			Collider[] colliders = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(GameObject, Collision)> entered = new List<(GameObject, Collision)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					bool hasBody = a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null;
					if (!hasBody || (a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
						entered.AddRange(new[] { (a.gameObject, Contact(b, a)), (b.gameObject, Contact(a, b)) });
				}
			touching = now;
			foreach ((GameObject receiver, Collision collision) in entered)
				receiver.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>What the other collider's object is told: this one, touched on its surface facing the other.</summary>
		static Collision Contact(Collider touched, Collider other)
		{
			Vector3 normal = (other.transform.position - touched.transform.position).normalized;
			ContactPoint contact = new ContactPoint { point = touched.transform.position + normal * touched.radius, normal = normal };
			return new Collision { gameObject = touched.gameObject, collider = touched, contacts = new[] { contact } };
		}
	}

	public static class Input
	{
		internal static bool mouseHeld;

		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
	}
}
