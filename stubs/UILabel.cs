// Plain stand-in for NGUI's label widget: a component that holds the text it shows.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}
