// A stand-in for the Unity engine: only the members that src/ and the start call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public string name;

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var o = ((Component)original).gameObject;
		var g = new GameObject(o.name + "(Clone)");
		g.components = o.components.Select(c => { var k = (Component)c.MemberwiseClone(); k.gameObject = g; return k; }).ToList();
		g.transform.position = position;
		g.transform.rotation = rotation;
		return g.components[o.components.IndexOf((Component)original)];
	}

	/// <summary>
	/// Unity's Destroy takes effect after the current frame and can remove a single component; this
	/// stub drops the GameObject from scene at once and throws InvalidCastException for anything
	/// else.
	/// </summary>
	public static void Destroy(Object obj) => GameObject.scene.Remove((GameObject)obj);
}

public class GameObject : Object {
	public static List<GameObject> scene = new();
	public List<Component> components = new();
	public Transform transform => GetComponent<Transform>();

	public GameObject(string name) {
		this.name = name;
		AddComponent<Transform>();
		scene.Add(this);
	}

	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	// Calls the method, private too, on each component.
	public void SendMessage(string methodName, object value = null) {
		// Unity reports an error when no component has the method; this stub skips such components
		// silently.
		foreach (var c in components)
			c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(c, value == null ? null : new[] { value });
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Camera camera => gameObject.GetComponent<Camera>();
	public AudioSource audio => gameObject.GetComponent<AudioSource>();
	public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
}

public class MonoBehaviour : Component { }

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation;

	/// <summary>
	/// Only y is used and the angle is never wrapped, so turns add up past 360 or below zero,
	/// whereas Unity's eulerAngles read back within 0 to 360.
	/// </summary>
	public void Rotate(float x, float y, float z) => rotation.eulerAngles.y += y;

	// Along the heading: the scripts move only forward.
	public void Translate(float x, float y, float z, Space relativeTo) {
		var a = rotation.eulerAngles.y * Math.PI / 180;
		position = new(position.x + z * (float)Math.Sin(a), position.y, position.z + z * (float)Math.Cos(a));
	}
}

public enum Space { Self }

public record struct Vector3(float x, float y, float z);

public record struct Vector2(float x, float y) {
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

// The turn about y, the scripts' only axis.
public struct Quaternion { public Vector3 eulerAngles; }

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch { public TouchPhase phase; public Vector2 position; }

public static class Input {
	public static Touch[] touches = { };
	public static int touchCount => touches.Length;
	public static Touch GetTouch(int index) => touches[index];
}

public static class Time { public static float time; public static int frameCount; }

public class Collision { public GameObject gameObject; }

public static class Random {
	public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs {
	const string path = "playerprefs.txt";
	static Dictionary<string, int> prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

	public static int GetInt(string key, int defaultValue) => prefs.GetValueOrDefault(key, defaultValue);

	public static void SetInt(string key, int value) {
		prefs[key] = value;
		File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
	}
}

public static class Application {
	public static string loadedLevelName;
	public static void LoadLevel(string name) => loadedLevelName = name;
}

public class GUIStyle { }

public record struct Rect(float x, float y, float width, float height);

// The console stands in for screen and speaker.
public static class GUI {
	public static void Label(Rect position, string text, GUIStyle style) => Console.Write(text + " ");
}

public static class Screen { public static int width = 800, height = 480; }

public class AudioSource : Component {
	public void PlayOneShot(AudioClip clip) => Console.WriteLine("play " + clip.name);
}

public class AudioClip : Object { }

public class Camera : Component {
	// Ten pixels a unit around the camera: no projection.
	public Vector3 ScreenToWorldPoint(Vector3 p) {
		var c = transform.position;
		return new(c.x + (p.x - Screen.width / 2) / 10, c.y + (p.y - Screen.height / 2) / 10, c.z + p.z);
	}
}

public class GUITexture : Component {
	public Rect pixelInset;
	public bool HitTest(Vector3 p) {
		var r = pixelInset;
		return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
	}
}

public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
