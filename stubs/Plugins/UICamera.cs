// Stand-in for NGUI's UICamera: names the UI camera and its event layer mask; events come as SendMessage, no input is read.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
	public LayerMask eventReceiverMask = -1;

	void Awake ()
	{
		currentCamera = GetComponent<Camera> ();
	}
}
