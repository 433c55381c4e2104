// Stand-in for Unity's input, screen, platform, maths, log, inspector attribute, PlayerPrefs and audio; no device, no speaker.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer,
		Android,
	}
	
	/// <summary>
	/// The host sets the axes and buttons by name (1 is a held button) and the device's tilt.
	/// </summary>
	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		
		public static Vector3 acceleration;
		
		public static float GetAxis(string axisName)
		{
			float value;
			
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}
		
		public static bool GetButton(string buttonName)
		{
			return GetAxis(buttonName) != 0f;
		}
	}
	
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}
	
	public struct Color
	{
		public float r, g, b, a;
		
		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
	
	public struct Vector2
	{
		public float x, y;
		
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}
	
	public struct Vector3
	{
		public float x, y, z;
		
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
	
	public static class Mathf
	{
		public const float Deg2Rad = (float)Math.PI / 180f;
		
		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}
		
		public static float Clamp(float value, float min, float max)
		{
			return Math.Min(Math.Max(value, min), max);
		}
		
		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}
	}
	
	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}
	
	public class HideInInspector : Attribute
	{
	}
	
	/// <summary>
	/// Keeps the pairs set; Save writes them to PlayerPrefs.txt in the working folder.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> pairs = new Dictionary<string, int>();
		
		public static void SetInt(string key, int value)
		{
			pairs[key] = value;
		}
		
		public static void Save()
		{
			File.WriteAllLines("PlayerPrefs.txt", pairs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
	
	public class AudioClip : Object
	{
	}
	
	/// <summary>
	/// The speaker: a clip played prints its name.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}
}
