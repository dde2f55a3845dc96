// Stand-in for Unity's 2D physics as the game uses it: circle triggers only. Engine.cs sends
// OnTriggerEnter2D when two enabled colliders, one a trigger, start to overlap.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual float Radius { get { return 0; } }
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override float Radius { get { return radius; } }
	}

	public sealed class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public bool isKinematic;
	}

	public sealed class Collision2D
	{
		public GameObject gameObject;
	}
}
