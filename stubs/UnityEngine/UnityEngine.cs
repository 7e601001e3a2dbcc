// A plain stand-in for the Unity engine, which can't be had here: only the members the game's scripts call, and what
// the start needs to build a scene and run frames. Unity's conventions: y is up, left-handed, angles in degrees.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1E-05F ? this * (1F / magnitude) : zero;
		public void Normalize() { this = normalized; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a) => a * -1F;
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	// Held as its Euler angles: a rotation about z, then x, then y.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Turn(ref v.x, ref v.y, q.eulerAngles.z);
			Turn(ref v.y, ref v.z, q.eulerAngles.x);
			Turn(ref v.z, ref v.x, q.eulerAngles.y);
			return v;
		}
		static void Turn(ref float a, ref float b, float degrees) {
			float r = degrees * MathF.PI / 180F, c = MathF.Cos(r), s = MathF.Sin(r);
			(a, b) = (a * c - b * s, a * s + b * c);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = 57.2957795F;
		public static float Min(float a, float b) => MathF.Min(a, b);
		public static float Max(float a, float b) => MathF.Max(a, b);
		public static float Sin(float f) => MathF.Sin(f);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
	}

	// Clock and input: the host (the start or a test) sets them.
	public static class Time {
		public static float deltaTime, time;
	}

	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>
		/// An axis missing from the dictionary reads 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis not set up in its input settings.
		/// </summary>
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		public static bool GetButton(string name) => GetAxis(name) != 0;
	}

	public enum SendMessageOptions { DontRequireReceiver }

	[Flags]
	public enum CollisionFlags { None = 0, Below = 4 }

	public class GameObject {
		public static List<GameObject> scene = new List<GameObject>();
		public string name;
		public string tag = "Untagged";
		public Transform transform = new Transform();
		List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}

		public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name);

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public void SendMessage(string methodName, SendMessageOptions options) {
			foreach (var c in components) {
				// Only public methods with no parameters are called here, and options is ignored;
				// Unity's SendMessage also reaches non-public methods.
				c.GetType().GetMethod(methodName, Type.EmptyTypes)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => (Rigidbody)GetComponent("Rigidbody");
		public Animation animation => (Animation)GetComponent("Animation");
		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component {}

	// No parents: local and world rotation are the same.
	public class Transform {
		public Vector3 position;
		public Quaternion rotation;
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 right => rotation * new Vector3(1, 0, 0);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void LookAt(Vector3 point) {
			var d = (point - position).normalized;
			rotation = Quaternion.Euler(new Vector3(-MathF.Asin(d.y), MathF.Atan2(d.x, d.z), 0) * (180F / MathF.PI));
		}
	}

	// Unit mass.
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		/// <summary>
		/// Velocity changes at once and nothing in this stub applies velocity or angular velocity
		/// to the transform, unlike Unity, whose physics step moves and turns the body.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.deltaTime; }
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
	}

	// The world is a flat floor at y = 0, on the default layer.
	public class CharacterController : Component {
		public CollisionFlags Move(Vector3 motion) {
			var p = transform.position + motion;
			var flags = p.y <= 0 ? CollisionFlags.Below : CollisionFlags.None;
			p.y = MathF.Max(0, p.y);
			transform.position = p;
			return flags;
		}
	}

	public struct RaycastHit {}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			// The hit is left empty in this stub, unlike Unity, which fills it with the point,
			// normal and collider struck.
			hit = new RaycastHit();
			var d = direction.normalized;
			return (layerMask & 1) != 0 && origin.y >= 0 && d.y < 0 && origin.y / -d.y <= maxDistance;
		}
	}

	public class ControllerColliderHit {
		public GameObject gameObject;
	}

	public class Collision {
		public GameObject gameObject;
	}

	// No sound or art here: playing prints one line.
	public class AudioClip {
		public string name;
	}

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) { Console.WriteLine($"{gameObject.name} plays {clip.name}"); }
	}

	public class Animation : Component {
		public void Play(string animation) { Console.WriteLine($"{gameObject.name} plays {animation}"); }
	}
}
