// Stand-in for the Unity engine: cameras, lights, meshes, materials, sound, GL and the application, drawing and playing nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Component {
		public static Camera current { get; set; }

		public Color backgroundColor { get; set; }

		public float fieldOfView { get; set; } = 60;
	}

	public class Light : Component {
	}

	public class MeshRenderer : Component {
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh { get; set; }
	}

	public class Mesh : Object {
		public Vector3[] vertices { get; set; }

		public int[] triangles { get; set; }

		public int[] GetIndices(int submesh) => triangles;
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public void SetColor(string name, Color value) => colors[name] = value;

		public Color GetColor(string name) => colors.GetValueOrDefault(name);

		public void SetVector(string name, Vector4 value) => vectors[name] = value;

		public Vector4 GetVector(string name) => vectors.GetValueOrDefault(name);

		public bool SetPass(int pass) => true;
	}

	/// <summary>
	/// Unlike Unity, time here moves only when it is set, and isPlaying stays true from Play on.
	/// </summary>
	public class AudioSource : Component {
		public float time { get; set; }

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}

	public static class Application {
		public static bool isPlaying { get; set; }

		public static bool isEditor { get; set; }

		/// <summary>
		/// Unlike Unity, which closes a built player and ignores Quit in the editor, this only sets
		/// isPlaying to false.
		/// </summary>
		public static void Quit() => isPlaying = false;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class GL {
		public const int QUADS = 7;

		static List<(Vector3 texCoord, Vector3 vertex)> primitive;
		static Vector3 texCoord;

		public static (Vector3 texCoord, Vector3 vertex)[] lastPrimitive = [];

		public static void PushMatrix() {
		}

		public static void PopMatrix() {
		}

		public static void LoadOrtho() {
		}

		public static void Begin(int mode) => primitive = [];

		public static void TexCoord2(float x, float y) => texCoord = new Vector3(x, y, 0);

		public static void Vertex3(float x, float y, float z) => primitive.Add((texCoord, new Vector3(x, y, z)));

		public static void End() => lastPrimitive = primitive.ToArray();
	}
}
