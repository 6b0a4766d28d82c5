// Stand-in for Unity's maths types (Unity can't be had): only what the scripts in src/ call.
using System;

namespace UnityEngine;

public struct Vector2 {
	public float x, y;

	public static implicit operator Vector2 (Vector3 v) {
		return new Vector2 { x = v.x, y = v.y };
	}
}

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

	public static float Dot (Vector3 a, Vector3 b) {
		return a.x * b.x + a.y * b.y + a.z * b.z;
	}

	/// <summary>
	/// A length above zero but under 1e-5 still gets scaled to one here, unlike Unity, which sets
	/// such a vector to zero.
	/// </summary>
	public void Normalize () {
		float length = (float)Math.Sqrt(Dot(this, this));
		if (length > 0)
			this = this * (1 / length);
	}

	public override string ToString () {
		return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}
}

public struct Quaternion {
	Vector3 axis;
	float radians;

	public static Quaternion AngleAxis (float angle, Vector3 axis) {
		axis.Normalize();
		return new Quaternion { axis = axis, radians = angle * (float)Math.PI / 180 };
	}

	public static Vector3 operator * (Quaternion q, Vector3 v) {
		Vector3 k = q.axis;
		float cos = (float)Math.Cos(q.radians), sin = (float)Math.Sin(q.radians);
		var cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
		return v * cos + cross * sin + k * (Vector3.Dot(k, v) * (1 - cos));
	}
}

public struct Ray {
	public Vector3 origin, direction;

	public Ray (Vector3 origin, Vector3 direction) {
		this.origin = origin;
		this.direction = direction;
	}

	public Vector3 GetPoint (float distance) {
		return origin + direction * distance;
	}
}

public struct Plane {
	Vector3 normal;
	float distance;

	public Plane (Vector3 inNormal, Vector3 inPoint) {
		normal = inNormal;
		normal.Normalize();
		distance = -Vector3.Dot(normal, inPoint);
	}

	public bool Raycast (Ray ray, out float enter) {
		float d = Vector3.Dot(ray.direction, normal);
		enter = d == 0 ? 0 : -(Vector3.Dot(ray.origin, normal) + distance) / d;
		return d != 0 && enter > 0;
	}
}

public struct Bounds {
	public Vector3 min, max;
}

public enum Space { World }

/// <summary>
/// position here is a plain field that parent never affects, unlike Unity's world position, which
/// goes through the parent chain.
/// </summary>
public class Transform {
	public Vector3 position;
	public Vector3 localScale = Vector3.one;
	public Transform parent;

	public void Translate (float x, float y, float z, Space relativeTo) {
		position = position + new Vector3(x, y, z);
	}
}
