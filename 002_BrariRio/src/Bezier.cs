using UnityEngine;

/// <summary>
/// Cubic Bezier curve from p0 to p3, bent toward the control points p1 and p2.
/// </summary>
public class Bezier {
	public Vector3 p0;
	public Vector3 p1;
	public Vector3 p2;
	public Vector3 p3;

	public Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3) {
		this.p0 = p0;
		this.p1 = p1;
		this.p2 = p2;
		this.p3 = p3;
	}

	/// <summary>
	/// The point at t, from 0 (p0) to 1 (p3).
	/// </summary>
	public Vector3 GetPointAtTime(float t) {
		float u = 1 - t;
		return u * u * u * p0 + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * p3;
	}
}
