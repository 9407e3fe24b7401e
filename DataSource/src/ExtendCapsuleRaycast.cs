using UnityEngine;

public static class ExtendCapsuleRaycast
{
	/// <summary>
	/// Casts the capsule along its local Y axis and ignores the direction setting.
	/// </summary>
	public static RaycastHit[] RaycastAll(this CapsuleCollider self, Vector3 direction, float distance, int layerMask)
	{
		Vector3 a, b;

		// Never less than zero, so a capsule shorter than 2r collapses to a sphere at the
		// centre.
		float radiusHeight = Mathf.Max(self.height / 2 - self.radius, 0f);

		a = self.center;
		a.y += radiusHeight;

		b = self.center;
		b.y -= radiusHeight;

		Matrix4x4 mat = self.transform.localToWorldMatrix;

		// Transforms the end points to world space. The radius passed on is not scaled.
		a = mat.MultiplyPoint(a);
		b = mat.MultiplyPoint(b);

		return Physics.CapsuleCastAll(a, b, self.radius, direction, distance, layerMask);
	}
}
