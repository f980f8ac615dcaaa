/*
 * Holds a label and a sprite that other code sets.
 */
using UnityEngine;

public class Gold : MonoBehaviour
{
    public UILabel lable;  //暴击时显示倍数
    public UISprite sprite; 
}
