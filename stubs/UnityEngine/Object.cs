// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform); not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		
		/// <summary>
		/// A GameObject and all below it leave the scene at once; each of their scripts gets OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = (GameObject)obj;
			
			// This stub removes the object immediately, while Unity delays destruction until after
			// the current Update loop.
			if(!PlayerLoop.objects.Remove(go))
				return;
			
			foreach(Transform child in go.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			
			go.transform.parent = null;
			
			foreach(MonoBehaviour script in go.components.OfType<MonoBehaviour>())
			{
				script.send("OnDestroy", null);
			}
		}
		
		/// <summary>
		/// Builds the placeholder prefab that Resources.Load named into the scene.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// This stub builds a new object from the original's name alone, while Unity clones the
			// original with its components and values.
			return Resources.build(original.name);
		}
	}
	
	public class GameObject : Object
	{
		public bool active = true;
		
		public Transform transform;
		
		internal List<Component> components = new List<Component>();
		
		public GameObject(string name)
		{
			this.name = name;
			
			PlayerLoop.objects.Add(this);
			
			transform = AddComponent<Transform>();
		}
		
		public GameObject gameObject
		{
			get { return this; }
		}
		
		public static GameObject Find(string name)
		{
			return PlayerLoop.objects.FirstOrDefault(obj => obj.active && obj.name == name);
		}
		
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}
		
		public Component AddComponent(Type type)
		{
			Component component = addComponent(type);
			
			if(component is MonoBehaviour script)
			{
				script.send("Awake", null);
			}
			
			return component;
		}
		
		internal Component addComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			
			return component;
		}
		
		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}
		
		public void SetActiveRecursively(bool state)
		{
			active = state;
			
			foreach(Transform child in transform.children)
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}
		
		/// <summary>
		/// Calls the method of that name on each script of this object, with value when it takes one.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
			{
				script.send(methodName, value);
			}
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		
		public Transform transform
		{
			get { return gameObject.transform; }
		}
		
		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
		
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// This stub includes inactive children, while Unity skips them unless includeInactive
			// is true.
			List<T> found = gameObject.components.OfType<T>().ToList();
			
			foreach(Transform child in transform.children)
			{
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			
			return found.ToArray();
		}
	}
	
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour
	{
		internal bool hasStarted = false;
		
		public void Invoke(string methodName, float time)
		{
			PlayerLoop.invoke(this, methodName, time);
		}
		
		/// <summary>
		/// Scripts' methods are private, so, as Unity does, they are found by name.
		/// </summary>
		internal void send(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			
			if(method != null)
			{
				object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
				
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}
	
	public class Transform : Component, IEnumerable
	{
		public Vector3 localScale = new Vector3(1, 1, 1);
		
		internal List<Transform> children = new List<Transform>();
		
		private Transform parentTransform;
		
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				
				parentTransform = value;
				
				if(value != null)
				{
					value.children.Add(this);
				}
			}
		}
		
		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}
}
