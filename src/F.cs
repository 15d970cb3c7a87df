/*
 * Converts a position given as screen fractions into pixel coordinates.
 */
using UnityEngine;

public class F : MonoBehaviour
{

	public static Vector2 NormalViewPos (Vector2 pos)
	{
		return new Vector2(pos.x * Screen.width, pos.y * Screen.height);
	}
}
