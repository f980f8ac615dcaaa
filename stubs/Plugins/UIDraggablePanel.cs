// Stand-in for NGUI's UIDraggablePanel: tells whether it is held down, from the OnPress messages it gets.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	bool pressed;

	public bool isPressed ()
	{
		return pressed;
	}

	void OnPress (bool isDown)
	{
		pressed = isDown;
	}
}
