// Stand-in for the rest of the game engine's scripting API (UnityEngine) that the game's scripts call:
// input fed by the host, immediate-mode GUI kept as text lines, time, screen, application, saved
// preferences, and the plain components (camera, terrain, renderer, particles, audio, GUI texture).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		// The host's side: a button or key by its input name, an axis, kept until changed.
		public static void Hold (string name) { if (held.Add(name)) down.Add(name); }
		public static void Release (string name) { if (held.Remove(name)) up.Add(name); }
		public static void SetAxis (string name, float value) { axes[name] = value; }
		internal static void EndFrame () { down.Clear(); up.Clear(); GUI.click = null; }
		internal static void Clear () { held.Clear(); EndFrame(); axes.Clear(); mousePosition = Vector3.zero; }

		public static bool GetButton (string name) { return held.Contains(name); }
		public static bool GetButtonDown (string name) { return down.Contains(name); }
		public static bool GetButtonUp (string name) { return up.Contains(name); }
		public static bool GetKey (string name) { return GetButton(name); }
		public static bool GetKeyDown (string name) { return GetButtonDown(name); }
		public static float GetAxis (string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		/// <summary>
		/// Unity smooths GetAxis for keyboard and joystick axes and leaves GetAxisRaw unsmoothed.
		/// Here both return the host's last SetAxis value, or 0 for an axis never set.
		/// </summary>
		public static float GetAxisRaw (string name) { return GetAxis(name); }
	}

	/// <summary>
	/// What OnGUI draws, kept as lines for the last frame; a click (from the top left) is taken by the
	/// first button drawn under it.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static List<string> drawn = new List<string>();
		internal static Vector3? click;

		public static void Click (float x, float y) { click = new Vector3(x, y, 0); }
		static void Draw (string kind, Rect r, string text) { drawn.Add(kind + " " + r + " " + text); }
		public static void Box (Rect position, string text) { Draw("Box", position, text); }
		public static void Box (Rect position, Texture image) { Draw("Box", position, image ? image.name : ""); }
		public static void Label (Rect position, string text) { Draw("Label", position, text); }
		public static void Label (Rect position, Texture image) { Draw("Label", position, image ? image.name : ""); }
		public static bool Button (Rect position, string text)
		{
			Draw("Button", position, text);
			if (click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool lockCursor;
	}

	public static class Application
	{
		internal static int levelToLoad = -1;
		public static bool quit;
		public static List<string> evals = new List<string>();
		public static void LoadLevel (int index) { levelToLoad = index; }
		public static bool CanStreamedLevelBeLoaded (int levelIndex) { return Engine.scenes.ContainsKey(levelIndex); }
		public static void Quit () { quit = true; }
		public static void ExternalEval (string script) { evals.Add(script); }
	}

	/// <summary>
	/// Saved preferences, kept in a text file of key=value lines.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string file = "PlayerPrefs.txt";

		static Dictionary<string, float> Read ()
		{
			Dictionary<string, float> d = new Dictionary<string, float>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int i = line.LastIndexOf('=');
					d[line.Substring(0, i)] = float.Parse(line.Substring(i + 1), CultureInfo.InvariantCulture);
				}
			return d;
		}

		public static bool HasKey (string key) { return Read().ContainsKey(key); }
		public static float GetFloat (string key) { float v; return Read().TryGetValue(key, out v) ? v : 0; }
		public static void SetFloat (string key, float value)
		{
			Dictionary<string, float> d = Read();
			d[key] = value;
			File.WriteAllLines(file, d.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
		}
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static int GetQualityLevel () { return level; }
		public static void SetQualityLevel (int index) { level = index; }
	}

	public static class Debug
	{
		public static TextWriter output = Console.Out;
		public static void Log (object message) { output.WriteLine(message); }
		/// <summary>
		/// Unity draws the ray in the Scene view; this stub draws nothing.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {}
	}

	public enum RenderingPath { UsePlayerSettings, VertexLit, Forward, DeferredLighting }

	public class Camera : Component
	{
		public float fieldOfView = 60;
		public RenderingPath renderingPath;
		public static Camera main { get { return Engine.Live().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); } }
	}

	public class Terrain : Component
	{
		public float detailObjectDensity = 1;
		public static Terrain activeTerrain { get { return Engine.Live().OfType<Terrain>().FirstOrDefault(); } }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Unity returns null for a shader it cannot find; here any name gives a new shader of that
		/// name.
		/// </summary>
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader = Shader.Find("Diffuse");
		public Color color = new Color(1, 1, 1, 1);
		/// <summary>
		/// Unity answers from the material's shader; here only _Color is ever reported present.
		/// </summary>
		public bool HasProperty (string propertyName) { return propertyName == "_Color"; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		/// <summary>
		/// Unity reports whether any camera sees the renderer; here it is only the enabled flag.
		/// </summary>
		public bool isVisible { get { return enabled; } }
	}

	public class MeshRenderer : Renderer {}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class ParticleSystem : Component
	{
		public float startLifetime = 5;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool isPlaying;
		public int plays;
		public void Play () { isPlaying = true; plays++; }
		public void Stop () { isPlaying = false; }
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class GUISkin : Object {}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}
}
