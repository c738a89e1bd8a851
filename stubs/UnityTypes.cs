// Stand-in for the rest of the Unity engine API the level scripts call (namespace UnityEngine): maths
// values, time, levels, saved settings, input, screen, GUI draws, random numbers, and the audio,
// camera and animation components. Nothing is rendered or played: Unity is not rebuilt.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		// Rotates the vector by this rotation.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum KeyCode { W, Escape }

	public enum PlayMode { StopAll }

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public class AsyncOperation { }

	// A load takes effect at the end of the frame.
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index)
		{
			Host.RequestLoad(index);
		}

		public static void LoadLevel(string name)
		{
			Host.RequestLoad(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Host.RequestLoad(name);
			return new AsyncOperation();
		}
	}

	// Saved settings, kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out object value) && value is int i ? i : 0;
		}

		public static string GetString(string key)
		{
			return values.TryGetValue(key, out object value) && value is string s ? s : "";
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		/// <summary>
		/// Writes nothing here, as values live only in memory for the run, unlike Unity, where Save
		/// writes them to disk.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
	}

	// What the host gives for this frame (Host.ReleaseKey, PressFire, Touch).
	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }
		/// <summary>
		/// Any name but Fire1 gives false in this stub, unlike Unity, which throws for a button the
		/// input manager lacks.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && Host.fire; }
		public static int touchCount { get { return Host.touches.Count; } }
		public static Touch GetTouch(int index) { return new Touch { position = Host.touches[index] }; }
	}

	// The host's screen, a phone held sideways.
	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, unlike Unity, which gives the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image)
		{
			Host.draws.Add(image);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf
	{
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Round(float f) { return (float)Math.Round(f); }
	}

	public class Texture : Object { }

	public class AudioClip : Object { }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		// As in Unity: a "One shot audio" object at the point plays the clip.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject player = new GameObject("One shot audio");
			player.transform.position = position;
			player.AddComponent<AudioSource>();
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class Camera : Behaviour { }

	public class Animator : Behaviour { }

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		/// <summary>
		/// An unknown name makes a new state here, unlike Unity, which gives null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		/// <summary>
		/// Returns true and records the name even with no such clip, unlike Unity, which returns
		/// false when there is no clip to play.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name) { return playing == name; }
	}
}
