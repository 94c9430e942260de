// A stand-in for the Unity player: builds the scene in code, feeds it touches from a file, lets coins
// fall and collide, and runs 60 frames a game second.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program {
	public static GameObject plane;
	public static PersonScript person;
	public static PlayerBehaviourScript player;
	static HashSet<object> started, contacts;

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	// buttons: "left", "right", or null for a button on each half of the screen.
	public static void Load(string buttons) {
		GameObject.scene.Clear();
		started = new();
		contacts = new();
		Time.time = Time.frameCount = 0;
		Input.touches = new Touch[0];
		Application.loadedLevelName = null;
		plane = Add<PlaneScript>("Plane").gameObject;
		var coin = Add<BallScript>("ball_coin").gameObject;
		GameObject.scene.Remove(coin);
		Add<BallBoxScript>("BallBox").ball = coin.transform;
		person = Add<PersonScript>("Person");
		person.transform.position = new(5, 0, -5);
		player = Add<PlayerBehaviourScript>("Player");
		var g = player.gameObject;
		g.AddComponent<AudioSource>();
		g.AddComponent<Camera>();
		player.target = new GameObject("Target").transform;
		player.audioClip = new() { name = "coin" };
		if (buttons == "left")
			Add<ButtonLeftScript>("Button");
		else if (buttons == "right")
			Add<ButtonRightScript>("Button");
		else
			for (int i = 0; i < 2; i++) {
				var b = Add<ButtonWitchScript>("Button");
				b.turnDefault = 2 - i;
				b.gameObject.AddComponent<GUITexture>().pixelInset = new(i * Screen.width / 2, 0, Screen.width / 2, Screen.height);
			}
	}

	static void Send(string method) {
		foreach (var g in GameObject.scene.ToArray())
			if (method != "Start" || started.Add(g))
				g.SendMessage(method);
	}

	static void Hit(GameObject a, GameObject b) => a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });

	public static void Frame() {
		Time.time = Time.frameCount / 60f;
		Send("Start");
		Send("Update");
		// Coins fall ten units a second and touch what they reach.
		foreach (var c in GameObject.scene.Where(g => g.GetComponent<BallScript>() != null).ToArray()) {
			var p = c.transform.position;
			if (p.y > 0 && (p.y -= 1 / 6f) <= 0) {
				p.y = 0;
				Hit(c, plane);
			}
			c.transform.position = p;
			foreach (var b in new Component[] { player, person }) {
				var q = b.transform.position;
				if (Math.Abs(p.x - q.x) > 1 || Math.Abs(p.z - q.z) > 1 || p.y > 2)
					contacts.Remove((c, b));
				else if (contacts.Add((c, b))) {
					Hit(c, b.gameObject);
					Hit(b.gameObject, c);
				}
			}
		}
		if (Time.frameCount++ % 60 == 0) {
			Send("OnGUI");
			Console.WriteLine();
		}
	}

	public static void Main(string[] args) {
		var buttons = args.FirstOrDefault(a => a is "left" or "right");
		Load(buttons);
		var lines = args.Where(a => a != buttons).SelectMany(File.ReadAllLines).Select(l => l.Split(' ')).ToList();
		while (Application.loadedLevelName == null) {
			// A line, "second phase x y" or a second alone, holds until the next.
			for (; lines.Count > 0 && float.Parse(lines[0][0]) <= Time.frameCount / 60f; lines.RemoveAt(0)) {
				var l = lines[0];
				Input.touches = new Touch[0];
				if (l.Length < 4)
					continue;
				Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(l[1]), position = new(float.Parse(l[2]), float.Parse(l[3])) } };
			}
			Frame();
		}
		Console.WriteLine(Application.loadedLevelName);
	}
}
