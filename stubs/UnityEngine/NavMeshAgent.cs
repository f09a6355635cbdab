// Stand-in for the Unity engine's navigation agent. There is no navmesh: each frame the agent moves
// its transform straight toward its destination at its speed until within stoppingDistance, turned
// the way it goes. A plain stand-in.
namespace UnityEngine
{
	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		bool path;
		bool stopped;
		Vector3 destination;
		Vector3 velocity;

		public bool hasPath { get { return path; } }
		public Vector3 desiredVelocity { get { return velocity; } }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			path = true;
			stopped = false;
			return true;
		}

		public void ResetPath()
		{
			path = false;
			velocity = Vector3.zero;
		}

		public void Stop()
		{
			stopped = true;
			velocity = Vector3.zero;
		}

		internal void Move(float dt)
		{
			velocity = Vector3.zero;
			if (!path || stopped)
				return;
			Vector3 to = destination - transform.position;
			to.y = 0;
			float left = to.magnitude - stoppingDistance;
			if (left <= 0)
				return;
			Vector3 dir = to.normalized;
			velocity = dir * speed;
			transform.position += dir * System.Math.Min(speed * dt, left);
			transform.rotation = Quaternion.LookRotation(dir);
		}
	}
}
