/*
 * Tests whether a screen-space touch lands inside a 2D collider, converting the touch to world
 * space with the given camera, or with Camera.main when none is passed.
 */
using UnityEngine;

public class GameUtils
{
	public static bool IsTouchInCollider2D(Vector2 touchScreenPos, Collider2D collider, Camera camera = null)
	{
		if (camera == null)
		{
			camera = Camera.main;
		}
		Vector2 point = camera.ScreenToWorldPoint(touchScreenPos);
		return collider.OverlapPoint(point);
	}
}
