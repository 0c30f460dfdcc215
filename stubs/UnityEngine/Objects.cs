// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with Instantiate's copying and the Invoke calls. Only what the scripts, the other
// stand-ins and the host call; the frame loop that drives them is in EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static Object Instantiate(Object original) {
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			copy.transform.localPosition = source.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map.ToList()) {
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			EngineHost.Activated(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components) {
				if (component is Transform)
					continue;
				Component newComponent = (Component)Activator.CreateInstance(component.GetType());
				copy.Attach(newComponent);
				map[component] = newComponent;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.SetParentLocal(copy.transform);
			}
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map) {
			foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				object value = field.GetValue(source);
				if (value is Object && map.ContainsKey((Object)value))
					value = map[(Object)value];
				else if (value is Array) {
					Array array = (Array)((Array)value).Clone();
					for (int i = 0; i < array.Length; i++)
						array.SetValue(MapElement(array.GetValue(i), map), i);
					value = array;
				}
				else if (value is IList && value.GetType().IsGenericType) {
					IList list = (IList)Activator.CreateInstance(value.GetType());
					foreach (object element in (IList)value)
						list.Add(MapElement(element, map));
					value = list;
				}
				field.SetValue(copy, value);
			}
		}

		static object MapElement(object element, Dictionary<Object, Object> map) {
			return element is Object && map.ContainsKey((Object)element) ? map[(Object)element] : element;
		}

		public static void Destroy(Object obj) {
			EngineHost.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj is Component ? ((Component)obj).gameObject : (GameObject)obj;
			go.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool active = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineHost.objects.Add(this);
		}

		internal void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			EngineHost.components.Add(component);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (active == value)
				return;
			active = value;
			if (value)
				EngineHost.Activated(this);
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T)
					return (T)(object)component;
			}
			return default(T);
		}

		public Component GetComponent(string type) {
			return components.FirstOrDefault(component => component.GetType().Name == type);
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) {
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, found);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			EngineHost.Activated(this);
			return component;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return EngineHost.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}

		// The old shortcut properties of Unity 4.
		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal int awakeFrame;
		internal readonly List<EngineHost.Call> calls = new List<EngineHost.Call>();

		public void Invoke(string methodName, float time) {
			EngineHost.Schedule(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			EngineHost.Schedule(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName) {
			foreach (EngineHost.Call call in calls.Where(call => call.method == methodName).ToList()) {
				call.cancelled = true;
				calls.Remove(call);
			}
		}
	}
}
