// A plain stand-in for Unity's built-in components, physics and navigation: no rendering, sound or real pathfinding.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, aspect = 16f / 9;

		public static Camera main => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			var half = MathF.Tan(fieldOfView * MathF.PI / 360) * p.z;
			return new Vector3((p.x / (half * aspect) + 1) / 2, (p.y / half + 1) / 2, p.z);
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		Material instance;
		public Material material => instance ??= new Material();
	}

	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool Play(string animation) => true;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class BoxCollider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public BoxCollider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest active box (of its size, around its object's position) on the ray; a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			var dir = direction.normalized;
			float nearest = maxDistance;
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
			{
				Vector3 min = box.transform.position - box.size / 2, max = box.transform.position + box.size / 2;
				float enter = 0, exit = nearest;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= origin[i] > min[i] && origin[i] < max[i];
					float a = (min[i] - origin[i]) / dir[i], b = (max[i] - origin[i]) / dir[i];
					if (float.IsNaN(a) || float.IsNaN(b)) continue;
					enter = MathF.Max(enter, MathF.Min(a, b));
					exit = MathF.Min(exit, MathF.Max(a, b));
				}
				if (!inside && enter <= exit && enter < nearest) { nearest = enter; hitInfo.collider = box; }
			}
			return hitInfo.collider != null;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public int avoidancePriority = 50;
		Vector3? destination;
		bool stopped;

		public Vector3 velocity { get; private set; }
		public Vector3 desiredVelocity => velocity;
		public bool pathPending => false;

		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public void ResetPath() => destination = null;
		public void Stop() => stopped = true;
		public void Resume() => stopped = false;

		/// <summary>Straight to the destination at its speed, halting at the stopping distance.</summary>
		internal void Move(float deltaTime)
		{
			var way = destination.GetValueOrDefault() - transform.position;
			velocity = destination == null || stopped || way.magnitude <= stoppingDistance ? Vector3.zero : way.normalized * speed;
			transform.position += velocity * MathF.Min(deltaTime, way.magnitude / speed);
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public struct NavMeshTriangulation
	{
		public Vector3[] vertices;
	}

	public static class NavMesh
	{
		public static NavMeshTriangulation CalculateTriangulation() => new NavMeshTriangulation { vertices = Host.Floor };

		/// <summary>The nearest point of the floor's extent, when within maxDistance.</summary>
		public static bool SamplePosition(Vector3 source, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			var floor = Host.Floor;
			float Near(int i) => floor.Length == 0 ? source[i] : Math.Clamp(source[i], floor.Min(v => v[i]), floor.Max(v => v[i]));
			hit = new NavMeshHit { position = new Vector3(Near(0), Near(1), Near(2)) };
			return floor.Length > 0 && Vector3.Distance(hit.position, source) <= maxDistance;
		}
	}
}
