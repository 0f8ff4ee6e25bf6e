using UnityEngine;

public class UpgradeDetail : MonoBehaviour
{
	// The turret the upgrade panel shows.
	public static Transform curArt;
}
