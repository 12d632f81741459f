// Stand-in for the Unity engine's objects and components: GameObject, Transform, the renderers,
// colliders, camera, texts and audio that the scripts use. Materials and clips are blank: each is
// just its name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		/** Creates the object in the scene being built, with its Transform */
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		/** The first component assignable to T, or null */
		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	/** Position is the parent's position plus localPosition; rotation and scale are kept, not applied */
	public class Transform : Component
	{
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Transform parent;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
		}
	}

	public class Material
	{
		public string name;
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material(string name)
		{
			this.name = name;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			return offsets.TryGetValue(propertyName, out Vector2 offset) ? offset : Vector2.zero;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			scales[propertyName] = scale;
		}

		public Vector2 GetTextureScale(string propertyName)
		{
			return scales.TryGetValue(propertyName, out Vector2 scale) ? scale : new Vector2(1f, 1f);
		}
	}

	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	/** The object's 10 x 10 plane, scaled by localScale.x in width and localScale.z in height, facing the camera */
	public class Collider : Component
	{
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class AudioClip
	{
		public string name;

		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/** A blank clip has no length, so a one-shot sound is over after the frame it starts in; a looping source plays on */
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float time;
		public bool loop;
		private bool playing;
		private float playTime;

		public bool isPlaying
		{
			get { return playing && (loop || Time.time <= playTime); }
		}

		public void Play()
		{
			playing = true;
			playTime = Time.time;
			Console.WriteLine("[audio] " + gameObject.name + " plays " + (clip == null ? "nothing" : clip.name));
		}

		public void Pause()
		{
			playing = false;
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}
	}

	/** Orthographic, one world unit to one screen pixel, looking along +z */
	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in Engine.objects)
				{
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && gameObject.activeInHierarchy)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0f, 0f, 1f));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return new Vector3(position.x, position.y, transform.position.z + position.z);
		}
	}
}
