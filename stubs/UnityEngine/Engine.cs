// Stand-in for the Unity engine: its objects, components and player loop, only as far as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Destroy and Instantiate handle only GameObjects in this stub: Destroy throws on a component
	/// and Instantiate fails on one. In Unity, both also take a single component.
	/// </summary>
	public class Object
	{
		// takes effect at the end of the frame
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

		// copies the prefab's components with their field values, sharing no engine state
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var prefab = original as GameObject;
			var copy = new GameObject(prefab.name) { tag = prefab.tag, transform = { position = position, rotation = rotation } };
			copy.components.AddRange(prefab.components.Select(c => c.CopyTo(copy)));
			return copy as T;
		}
	}

	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		public readonly Transform transform = new();
		internal readonly List<Component> components = new();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();

		internal Component CopyTo(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour m) (m.started, m.routines) = (false, new());
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		// local space; rotations are carried but not applied, so local is world here
		public void Translate(Vector3 translation) => position += translation;
		public void Translate(float x, float y, float z) => Translate(new(x, y, z));
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal List<(IEnumerator routine, float due)> routines = new();

		public void StartCoroutine(string methodName) => Resume((IEnumerator)Send(methodName));
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Resume(Repeat(methodName, time, repeatRate));

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			float due = Time.time + time;
			while (true)
			{
				for (; Time.time >= due; due += repeatRate) Send(methodName);
				yield return null;
			}
		}

		// runs a coroutine to its next yield; WaitForSeconds counts scaled time
		void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal void Tick()
		{
			var now = routines;
			routines = new();
			foreach (var r in now)
				if (Time.time < r.due) routines.Add(r);
				else Resume(r.routine);
		}

		// message methods are private, so they are found by name
		internal object Send(string method, params object[] args) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	// the player loop: the host calls Frame with each frame's real length
	public static class Engine
	{
		public static readonly List<GameObject> objects = new();
		internal static readonly List<GameObject> doomed = new();
		static readonly HashSet<(GameObject, GameObject)> contacts = new();
		public static float realTime;

		public static void Frame(float seconds)
		{
			if (SceneManager.next is string scene)
			{
				objects.Clear();
				contacts.Clear();
				SceneManager.current = scene;
				SceneManager.next = null;
				SceneManager.scenes[scene]();
			}
			realTime += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.labels.Clear();
			foreach (var s in Scripts().Where(s => !s.started))
			{
				s.started = true;
				s.Send("Start");
			}
			foreach (var s in Scripts())
			{
				s.Send("Update");
				s.Tick();
			}
			Collide();
			foreach (var s in Scripts()) s.Send("OnGUI");
			objects.RemoveAll(doomed.Contains);
			doomed.Clear();
			Input.keys.Clear();
		}

		static List<MonoBehaviour> Scripts() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

		// OnCollisionEnter2D on both sides when two boxes come into contact
		static void Collide()
		{
			var boxes = objects.Where(o => o.activeInHierarchy && o.GetComponent<BoxCollider2D>() != null).ToList();
			foreach (var a in boxes)
				foreach (var b in boxes)
				{
					if (a == b) continue;
					Vector3 p = a.transform.position, q = b.transform.position;
					Vector2 s = a.GetComponent<BoxCollider2D>().size, t = b.GetComponent<BoxCollider2D>().size;
					// In this stub, any two overlapping active boxes send OnCollisionEnter2D, with
					// no Rigidbody2D needed and no exit message. Unity sends collision messages
					// only when a Rigidbody2D takes part.
					if (Math.Abs(p.x - q.x) * 2 >= s.x + t.x || Math.Abs(p.y - q.y) * 2 >= s.y + t.y) contacts.Remove((a, b));
					else if (contacts.Add((a, b)))
						foreach (var script in a.GetComponents<MonoBehaviour>())
							script.Send("OnCollisionEnter2D", new Collision2D { gameObject = b });
				}
		}
	}
}
