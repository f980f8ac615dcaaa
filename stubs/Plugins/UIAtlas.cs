// Stand-in for NGUI's UIAtlas: an atlas the sprites refer to; it holds no images.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
