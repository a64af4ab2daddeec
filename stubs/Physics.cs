// Stand-in for the Unity engine's physics and mouse input: colliders, rigid bodies, collisions, raycasts and the
// mouse button, as far as the scripts call them.
namespace UnityEngine
{
	public class Collider : Component
	{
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
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			return false;
		}
	}

	public static class Input
	{
		public static bool GetMouseButton(int button) => false;
	}
}
