// Stand-in for Unity's player loop, time, placeholder prefabs and scene loading; not the engine, and no scene files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The scene's objects and the frames the host runs: Start before a script's first Update,
	/// FixedUpdate in 0.02 s steps of game time, Update, then the Invokes that are due.
	/// </summary>
	public static class PlayerLoop
	{
		public static List<GameObject> objects = new List<GameObject>();
		
		private static List<(MonoBehaviour script, string methodName, double time)> invokes = new List<(MonoBehaviour, string, double)>();
		
		private static double gameTime = 0;
		private static double fixedTime = 0;
		
		internal static void invoke(MonoBehaviour script, string methodName, float time)
		{
			invokes.Add((script, methodName, gameTime + time));
		}
		
		/// <summary>
		/// Runs the frames of that many seconds, 60 frames a second.
		/// </summary>
		public static void run(float seconds)
		{
			for(int i = 0; i < Math.Round(seconds * 60f); ++i)
			{
				frame(1f/60f);
			}
		}
		
		public static void frame(float seconds)
		{
			float deltaTime = seconds * Time.timeScale;
			
			call("Start");
			
			for(fixedTime += deltaTime; fixedTime >= 0.02 - 1e-6; fixedTime -= 0.02)
			{
				Time.deltaTime = 0.02f;
				call("FixedUpdate");
			}
			
			Time.deltaTime = deltaTime;
			call("Update");
			
			gameTime += deltaTime;
			
			foreach(var due in invokes.Where(item => item.time <= gameTime + 1e-6).OrderBy(item => item.time).ToList())
			{
				invokes.Remove(due);
				
				if(objects.Contains(due.script.gameObject))
				{
					due.script.send(due.methodName, null);
				}
			}
		}
		
		private static void call(string methodName)
		{
			foreach(MonoBehaviour script in objects.SelectMany(obj => obj.components).OfType<MonoBehaviour>().ToList())
			{
				if(!script.gameObject.active || !script.enabled || !objects.Contains(script.gameObject))
					continue;
				
				if(methodName == "Start")
				{
					if(script.hasStarted)
						continue;
					
					script.hasStarted = true;
				}
				else if(!script.hasStarted)
					continue;
				
				script.send(methodName, null);
			}
		}
	}
	
	public static class Time
	{
		public static float deltaTime = 0f;
		public static float timeScale = 1f;
	}
	
	/// <summary>
	/// Placeholder assets: Load("X") names the prefab of script X, and Instantiate builds it.
	/// </summary>
	public static class Resources
	{
		// The nestings the scripts rely on: field name, then the field whose object holds it.
		private static Dictionary<string, string> nestings = new Dictionary<string, string>
		{
			{ "careerIcon", "uiStateIcon" }, { "quickGameIcon", "uiStateIcon" }, { "selectMotoIcon", "uiStateIcon" },
			{ "storeIcon", "uiStateIcon" }, { "achievementIcon", "uiStateIcon" },
			{ "redLight", "countStartTime" }, { "yellowLight", "countStartTime" }, { "greenLight", "countStartTime" },
			{ "timeHintValueInKnockOut", "timeHintInKnockOut" },
		};
		
		// Inspector values: a UIRoot's design size, and UIPlay's throttle ramp as its comment gives it.
		private static Dictionary<string, object> values = new Dictionary<string, object>
		{
			{ "UIRoot.manualWidth", 960 }, { "UIRoot.manualHeight", 640 }, { "UIPlay.addSpeedTime", 0.5f },
		};
		
		public static Object Load(string path)
		{
			return new Object { name = path };
		}
		
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			
			return asset;
		}
		
		/// <summary>
		/// An object named after the script, carrying it; each serialized field of a Component or
		/// GameObject type, or an array of them sized in the script, gets a new child named after the
		/// field. Awake runs once the fields are filled.
		/// </summary>
		internal static GameObject build(string scriptName)
		{
			GameObject obj = new GameObject(scriptName);
			MonoBehaviour script = (MonoBehaviour)obj.addComponent(typeof(Resources).Assembly.GetType(scriptName));
			
			setValues(script);
			
			foreach(FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if(field.IsDefined(typeof(HideInInspector)))
					continue;
				
				if(isPart(field.FieldType))
				{
					field.SetValue(script, addChild(obj, field.Name, field.FieldType));
				}
				else if(field.FieldType.IsArray && isPart(field.FieldType.GetElementType()) && field.GetValue(script) != null)
				{
					Array parts = (Array)field.GetValue(script);
					
					for(int i = 0; i < parts.Length; ++i)
					{
						parts.SetValue(addChild(obj, field.Name + i, field.FieldType.GetElementType()), i);
					}
				}
			}
			
			script.send("Awake", null);
			
			return obj;
		}
		
		private static bool isPart(Type type)
		{
			return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
		}
		
		private static object addChild(GameObject obj, string name, Type type)
		{
			GameObject child = new GameObject(name);
			string parentName;
			
			child.transform.parent = nestings.TryGetValue(name, out parentName) ?
				obj.transform.GetComponentsInChildren<Transform>().First(part => part.name == parentName) : obj.transform;
			
			if(type == typeof(GameObject))
				return child;
			
			if(type == typeof(Transform))
				return child.transform;
			
			Component component = child.AddComponent(type);
			setValues(component);
			
			return component;
		}
		
		private static void setValues(Component component)
		{
			foreach(FieldInfo field in component.GetType().GetFields())
			{
				object value;
				
				if(values.TryGetValue(component.GetType().Name + "." + field.Name, out value))
				{
					field.SetValue(component, value);
				}
			}
		}
	}
	
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		
		// Scenes are engine data: each is the list of prefabs it holds.
		private static Dictionary<string, string[]> scenes = new Dictionary<string, string[]>
		{
			{ "MainMenu", new[] { "UIControlInMainMenu", "MainMenuGameControl", "AudioController" } },
			{ "Racing", new[] { "GameController", "UIPlay", "TurtorialManager", "GravityControl", "AudioController" } },
		};
		
		public static void LoadLevel(string name)
		{
			string[] prefabs = scenes[name];
			
			foreach(GameObject obj in PlayerLoop.objects.Where(obj => obj.transform.parent == null).ToList())
			{
				Object.Destroy(obj);
			}
			
			foreach(string prefab in prefabs)
			{
				Object.Instantiate(Resources.Load(prefab));
			}
		}
	}
}
