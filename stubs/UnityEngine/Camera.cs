// Stand-in for the Unity engine's camera: Camera.main and a perspective projection of 60 degrees
// onto the host's screen size. A plain stand-in; nothing is rendered.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() != null && go.GetComponent<Camera>().enabled)
						return go.GetComponent<Camera>();
				return null;
			}
		}

		/// <summary>Pixels x and y from the bottom left, depth z.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height / 2f / (float)Math.Tan(30 * Math.PI / 180);
			float z = Math.Abs(p.z) < 1e-4f ? 1e-4f : p.z;
			return new Vector3(Screen.width / 2f + p.x * f / z, Screen.height / 2f + p.y * f / z, p.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	/// <summary>A blank placeholder for a texture.</summary>
	public class Texture2D : Object
	{
		public Texture2D(string name)
		{
			this.name = name;
		}
	}
}
