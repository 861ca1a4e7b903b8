// Stand-in for the Unity engine: Application, PlayerPrefs, Time, Debug, Input, Resources, audio,
// WWW, the attributes the scripts carry and the Android bridge (the device's share intent).
// Plain working code written for this project, not Unity's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel {
			get { return Host.loadedLevel; }
		}

		public static void LoadLevel (int index)
		{
			Host.pendingLevel = index;
		}

		public static void Quit ()
		{
			Host.Print ("[log] application quit");
			Host.QuitRequested = true;
		}

		public static void OpenURL (string url)
		{
			Host.Print ("[url] " + url);
		}

		/// <summary>GAME_DATA_PATH when set, else a folder under the user's local application data.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable ("GAME_DATA_PATH");
				if (string.IsNullOrEmpty (path))
					path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "block-puzzle-game");
				Directory.CreateDirectory (path);
				return path;
			}
		}
	}

	/// <summary>Integer settings kept in a file in persistentDataPath, written by Save.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;

		static string FilePath {
			get { return Path.Combine (Application.persistentDataPath, "playerprefs.txt"); }
		}

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (FilePath))
						foreach (string line in File.ReadAllLines (FilePath)) {
							string[] pair = line.Split ('=');
							values [pair [0]] = int.Parse (pair [1]);
						}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
		}

		public static void Save ()
		{
			File.WriteAllLines (FilePath, Values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Time
	{
		public static float deltaTime {
			get { return 1f / Host.FramesPerSecond; }
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Host.Print ("[log] " + message);
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		/// <summary>True during the one frame after the host pressed the key.</summary>
		public static bool GetKeyDown (KeyCode key)
		{
			return Host.keys.Contains (key);
		}
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			return Host.LoadPrefab (path);
		}

		public static T Load<T> (string path) where T : Object
		{
			return Load (path) as T;
		}
	}

	/// <summary>A sound by name only: there is no audio here.</summary>
	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Component
	{
		public bool mute;

		public void PlayOneShot (AudioClip clip)
		{
			Host.Print ("[sound] " + clip.name);
		}
	}

	public class WWW
	{
		public static string EscapeURL (string s)
		{
			return System.Net.WebUtility.UrlEncode (s);
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type type)
		{
		}
	}

	/// <summary>A Java class of the device, for its static fields; only the share intent's are used.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}
	}

	/// <summary>
	/// A Java object of the device: an intent records its action, type and extras, and the
	/// activity's startActivity prints the intent it was given.
	/// </summary>
	public class AndroidJavaObject
	{
		readonly string className;
		internal string action, type;
		readonly Dictionary<string, object> extras = new Dictionary<string, object> ();

		public AndroidJavaObject (string className)
		{
			this.className = className;
		}

		public T GetStatic<T> (string fieldName)
		{
			string qualified = className + "." + fieldName;
			return typeof (T) == typeof (string) ? (T)(object)qualified : (T)(object)new AndroidJavaObject (qualified);
		}

		public T Call<T> (string methodName, params object[] args)
		{
			if (methodName == "setAction")
				action = (string)args [0];
			else if (methodName == "setType")
				type = (string)args [0];
			else if (methodName == "putExtra")
				extras [(string)args [0]] = args [1];
			return (T)(object)this;
		}

		public void Call (string methodName, params object[] args)
		{
			AndroidJavaObject intent = args [0] as AndroidJavaObject;
			if (methodName == "startActivity")
				Host.Print ("[share] " + intent.type + ": " + string.Join (" ", intent.extras.Values));
		}
	}
}
