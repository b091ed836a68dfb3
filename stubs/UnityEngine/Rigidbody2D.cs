// Stand-in for Unity's Rigidbody2D: holds mass, velocity and forces and moves its object by its
// velocity each fixed step, with gravity down to a flat ground at y = 0 where it rests; no
// collisions. A body under another (a wheel under its car) only turns: it moves with that body.
namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	public class Rigidbody2D : Component
	{
		public float mass = 1f;
		public Vector2 velocity;
		public float angularVelocity;
		public bool simulated = true;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public float rotation
		{
			get { return transform.rotation.eulerAngles.z; }
			set { transform.rotation = Quaternion.AngleAxis(value, Vector3.forward); }
		}

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse)
				velocity += force / mass;
			else
				velocity += force / mass * Time.fixedDeltaTime;
		}

		void FixedUpdate()
		{
			if (!simulated)
				return;
			float dt = Time.fixedDeltaTime;
			transform.Rotate(0f, 0f, angularVelocity * dt);
			if (transform.parent != null && transform.root.GetComponent<Rigidbody2D>() != null)
				return;
			velocity.y -= 9.81f * dt;
			Vector3 p = transform.position + (Vector3)(velocity * dt);
			if (p.y <= 0)
			{
				p.y = 0;
				velocity.y = 0;
			}
			transform.position = p;
		}
	}
}
