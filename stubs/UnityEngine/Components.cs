/*
 * Stands in for the Unity engine: colliders, bodies, sound and what is drawn. 2D physics is not
 * simulated: bodies keep their velocity (none while kinematic) and positions change only by
 * code. Colliders are boxes of their size around the object's position, whatever its scale.
 * Nothing is drawn or heard: renderers, texts, animators and sources keep what the scripts set,
 * for a host to show.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Contains(Vector3 point)
		{
			Vector3 p = transform.position;
			return System.Math.Abs(point.x - p.x) <= size.x / 2 && System.Math.Abs(point.y - p.y) <= size.y / 2;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
	}

	public class BoxCollider2D : Collider2D { }

	public class Rigidbody2D : Component
	{
		Vector2 moving;
		public float gravityScale = 1;
		public bool isKinematic;
		public bool fixedAngle;

		// A kinematic body is out of physics' control: it reads as still.
		public Vector2 velocity { get { return isKinematic ? new Vector2() : moving; } set { moving = value; } }

		public void AddForce(Vector2 force) { velocity += force; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object at the ray's point.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (GameObject go in Engine.Scene())
			{
				Collider c = go.GetComponent<Collider>();
				if (c != null && c.enabled && c.Contains(ray.origin) && (hit.collider == null || c.transform.position.z < hit.collider.transform.position.z))
					hit.collider = c;
			}
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		/// <summary>An active collider on a layer in the mask within the radius, else null.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			foreach (GameObject go in Engine.Scene())
			{
				Collider2D c = go.GetComponent<Collider2D>();
				if (c == null || !c.enabled || (layerMask & (1 << go.layer)) == 0)
					continue;
				Vector3 p = go.transform.position;
				float dx = System.Math.Max(System.Math.Abs(point.x - p.x) - c.size.x / 2, 0), dy = System.Math.Max(System.Math.Abs(point.y - p.y) - c.size.y / 2, 0);
				if (dx * dx + dy * dy <= radius * radius)
					return c;
			}
			return null;
		}
	}

	public class AudioClip : Object
	{
		public bool isReadyToPlay = true;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float time;
		public bool isPlaying;
		private float sourceVolume = 1;

		/// <summary>Clamped to 0..1, as Unity clamps it.</summary>
		public float volume { get { return sourceVolume; } set { sourceVolume = Mathf.Clamp(value, 0, 1); } }

		public void Play() { isPlaying = true; }

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class Material
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		private Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.ContainsKey(name) && (bool)parameters[name]; }
	}

	public class Animation : Behaviour
	{
		public void Play() { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public float maxEmission;
	}
}
