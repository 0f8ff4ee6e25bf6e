using UnityEngine;

/// <summary>
/// The upgrade panel's state: whether it is up, and the turret type it was called for.
/// </summary>
public class Upgrade : MonoBehaviour
{
	public static bool isCall = false;
	public static int typeArti;
	public static int action;
	public static Vector3 startPoint;
	public static float startTime;
}
