// Stand-in for the Unity engine's objects and components: Object, GameObject, Component and the
// components the scripts use. A plain replacement so the scripts run outside the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		internal virtual bool gone { get { return destroyed; } }

		// A destroyed Object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.gone, bNull = (object)b == null || b.gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		internal Object Copy () {
			return (Object)MemberwiseClone ();
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// The cast throws for anything but a GameObject, whereas Unity's Instantiate also
			// copies components and other objects.
			GameObject copy = ((GameObject)original).Clone ();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Spawn (copy);
			return copy;
		}

		// Removed at the end of the frame.
		public static void Destroy (Object obj) {
			// Only a GameObject can be passed: the cast throws for a component, while Unity's
			// Destroy removes that single component.
			Engine.doomed.Add ((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		// No object has children here, so this looks at the object itself.
		public T GetComponentInChildren<T> () where T : Component {
			return GetComponent<T> ();
		}

		public static GameObject Find (string name) {
			return Engine.scene.Find (go => go.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.scene.FindAll (go => go.tag == tag).ToArray ();
		}

		internal GameObject Clone () {
			GameObject copy = (GameObject)Copy ();
			copy.components = components.ConvertAll (c => {
				Component component = (Component)c.Copy ();
				component.gameObject = copy;
				return component;
			});
			copy.transform = copy.GetComponent<Transform> ();
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool gone { get { return gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponents<T> () where T : Component {
			return gameObject.components.OfType<T> ().ToArray ();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Material {
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Renderer : Behaviour {
		public Material sharedMaterial = new Material ();
		bool ownMaterial;

		// The first read gives this renderer its own copy of the material.
		public Material material {
			get {
				if (!ownMaterial) {
					sharedMaterial = new Material { color = sharedMaterial.color };
					ownMaterial = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class SpriteRenderer : Renderer {
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		bool sleeping;

		public void Sleep () {
			velocity = new Vector2 ();
			sleeping = true;
		}

		// One fixed step: falls under gravity and moves by its velocity.
		internal void Step (float step) {
			if (isKinematic || sleeping) {
				return;
			}
			velocity.y -= 9.81f * step;
			transform.position += new Vector3 (velocity.x, velocity.y, 0) * step;
		}
	}

	public class Animator : Behaviour {
		public string trigger;

		public void SetTrigger (string name) {
			trigger = name;
		}
	}

	public class AudioSource : Behaviour {
		public int plays;

		public void Play () {
			plays++;
		}
	}

	public class Collider2D : Behaviour {
	}

	public class Collision2D {
	}

	public class GUIText : Behaviour {
		public string text;
	}
}
