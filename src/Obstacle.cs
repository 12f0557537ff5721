/*
 * Marker component whose constant holds the tag string that obstacles use.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
	public const string Tag = "Obstacle";
}
