using UnityEngine;

public static class CalculateAngle
{
	/// <summary>
	/// The drag's angle in degrees, atan(dy/dx), so -90..90: positive is up on a rightward drag and
	/// down on a leftward one.
	/// </summary>
	public static float GetAngle(Vector3 from, Vector3 to)
	{
		return (float)(System.Math.Atan((to.y - from.y) / (to.x - from.x)) * 180 / System.Math.PI);
	}
}
