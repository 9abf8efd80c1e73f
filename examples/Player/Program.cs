/*
 * Runs the demo as a console program: it builds the intro scene when the first argument is "intro"
 * and the timeline scene otherwise, with component fields set by name, and then steps it. Each
 * frame adds 1/30 s to the song time, sends Update to every object from Add and sends OnPostRender
 * to the camera. It prints screen once per whole second, until play stops, the song stops or, in
 * the timeline scene, the song reaches the player's Duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program {
	/// <summary>
	/// Only objects made through Add are listed here, so only they get Start and Update; children
	/// from Child and plain new GameObjects get neither.
	/// </summary>
	static readonly List<GameObject> objects = new List<GameObject>();

	/// <summary>
	/// fields holds name/value pairs. Each name must be an instance field that reflection finds on
	/// T, or GetField gives null and SetValue throws.
	/// </summary>
	static T Fill<T>(T component, params object[] fields) {
		for (int i = 0; i < fields.Length; i += 2) {
			typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
		}
		return component;
	}

	static T Add<T>(string name, params object[] fields) where T : Component {
		var gameObject = new GameObject(name);
		objects.Add(gameObject);
		return Fill(gameObject.AddComponent<T>(), fields);
	}

	static GameObject Child(string name, GameObject parent) {
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// True only when the object and every ancestor up to the root are active, so txt1 counts as
	/// hidden while logo is switched off.
	/// </summary>
	static bool Shown(GameObject gameObject) {
		var parent = gameObject.transform.parent;
		return gameObject.activeSelf && (parent == null || Shown(parent.gameObject));
	}

	static void Main(string[] args) {
		var song = Add<AudioSource>("Song");
		Add<DemoController>("DemoController", "Song", song);
		var camera = Add<Camera>("Camera");
		DemoPlayer player = null;
		Func<string> screen;
		if (args[0] == "intro") {
			var logo = new GameObject("logo");
			var symbolObj = new GameObject("symbols");
			var shown = new[] { logo, Child("txt1", logo), Child("txt2", logo) };
			var symbols = Enumerable.Range(1, 4).Select(i => Child("symbol" + i, symbolObj)).ToArray();
			Add<Demo>("Demo", "mat", new Material(), "jmlLogo", logo, "symbolObj", symbolObj, "camera", camera, "biisi", song, "txt1", shown[1], "txt2", shown[2], "symbols", symbols);
			screen = () => $"shown: {string.Join(" ", shown.Concat(symbols).Where(Shown).Select(o => o.name)),-14} background {camera.backgroundColor}";
		} else {
			var scene = Add<Scene>("Scene");
			scene.Objects = Child("Objects", scene.gameObject).transform;
			var jumala = Child("Jumala", scene.Objects.gameObject).transform;
			var sun = Child("Sun", scene.Objects.gameObject).transform;
			sun.localPosition = new Vector3(0, 10, -10);
			var alku = Add<AlkuTake>("Alku", "ParentScene", scene, "Jumala", jumala);
			// Saved after Jumala and Sun are parented and Sun is placed, so the saved state holds
			// this layout.
			Fill(alku, "InitialOrientation", alku.CreateSavedSceneFromCurrentState());
			var valke = Add<ValkeTake>("Valke", "valkeCamera", camera, "color1", new Color(1, 1, 1, 1), "color2", new Color(0, 0, 0, 1));
			var timeline = new Timeline { Events = new[] {
				new TimelineEvent { StartTime = 0, EndTime = 50, Take = alku },
				new TimelineEvent { StartTime = 50, EndTime = 60, Take = valke },
			} };
			player = Add<DemoPlayer>("DemoPlayer", "Duration", 60f, "Timeline", timeline, "song", song);
			var light = Add<Light>("Light");
			Add<RotateDirectionalLightWithObject>("LightRotator", "LightObject", light.transform, "SunObject", sun);
			var sky = new Material();
			Add<TaivasShaderController>("Taivas", "tgtMaterial", sky, "currDirectionalLight", light, "sunObj", sun);
			Fill(camera.gameObject.AddComponent<RenderTexture>(), "postprocess", new Material(), "tgtcamera", camera);
			var mesh = Add<MeshRenderer>("Mesh");
			// Two triangles, of areas 0.5 and 3, for PointPickerTester to spread its 100 points
			// over.
			mesh.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh {
				vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(2, 0, 0), new Vector3(4, 0, 0), new Vector3(2, 3, 0) },
				triangles = new[] { 0, 1, 2, 3, 4, 5 },
			};
			Add<PointPickerTester>("PointPicker", "sourceMesh", mesh, "spawnObj", new GameObject("Point"), "count", 100);
			// points counts the Transforms under the mesh, less its own; the last value is the
			// vertex count of what OnPostRender drew this frame.
			screen = () => $"Jumala {jumala.localScale} background {camera.backgroundColor} light {light.transform.forward} lightDir {sky.GetVector("lightDir")} points {mesh.GetComponentsInChildren<Transform>(true).Length - 1} post-process vertices {GL.lastPrimitive.Length}";
		}

		Application.isPlaying = true;
		foreach (var gameObject in objects.ToArray()) {
			gameObject.SendMessage("Start");
		}
		// Starts at -1 so the first frame, at 0.033 s, prints the line for second 0.
		var second = -1;
		while (Application.isPlaying && song.isPlaying && (player == null || song.time < player.Duration)) {
			song.time += 1f / 30;
			foreach (var gameObject in objects) {
				gameObject.SendMessage("Update");
			}
			// Cleared each frame, so a frame that draws nothing shows 0 vertices rather than the
			// previous frame's quad.
			GL.lastPrimitive = [];
			Camera.current = camera;
			camera.gameObject.SendMessage("OnPostRender");
			if ((int)song.time > second) {
				second = (int)song.time;
				Console.WriteLine($"{second,2} s  {screen()}");
			}
		}
		Console.WriteLine($"stopped at {song.time:F2} s");
	}
}
