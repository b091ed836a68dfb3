// Stand-in for Unity's 2D colliders: shapes are held only; triggers and collisions are sent by the host.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public class EdgeCollider2D : Collider2D
	{
	}

	// What OnCollisionEnter2D gets: the speed of the hit.
	public class Collision2D
	{
		public Vector2 relativeVelocity;
	}
}
