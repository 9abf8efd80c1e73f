// Stand-in for the Unity engine: its vector, rotation and colour types, handing the maths on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) {
		}

		internal N.Vector3 v => new N.Vector3(x, y, z);

		public static Vector3 up => new Vector3(0, 1, 0);

		public static Vector3 forward => new Vector3(0, 0, 1);

		public float magnitude => v.Length();

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.v + b.v);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.v - b.v);

		public static Vector3 operator -(Vector3 a) => new Vector3(-a.v);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.v * d);

		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(N.Vector3.Cross(a.v, b.v));

		public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a.v, b.v);

		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.v * b.v);

		public static implicit operator Vector4(Vector3 a) => new Vector4(a.x, a.y, a.z, 0);

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Vector4 {
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
	}

	public struct Quaternion {
		N.Quaternion q;

		Quaternion(N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.v), angle * MathF.PI / 180));

		public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));

		/// <summary>
		/// A vertical forward takes the x axis as up here, where Unity returns the identity for a
		/// forward along its up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward) => new Quaternion(N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -forward.v, forward.x == 0 && forward.z == 0 ? N.Vector3.UnitX : N.Vector3.UnitY)));

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

		public static Vector3 operator *(Quaternion rotation, Vector3 point) => new Vector3(N.Vector3.Transform(point.v, rotation.q));
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public static class Mathf {
		public static float Repeat(float t, float length) => Math.Clamp(t - MathF.Floor(t / length) * length, 0f, length);

		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
	}
}
