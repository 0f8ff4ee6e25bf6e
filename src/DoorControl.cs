using UnityEngine;

public class DoorControl : MonoBehaviour
{
	// 1 the door opens, 2 it closes.
	public static int _iStatus;
}
