/*
 * When the stored "Frost" value is 0, the slot sprite is renamed to "jinenglan_suoding".
 * Otherwise, every object in frozeObj_ is activated.
 */
using UnityEngine;

public class FrozenSkill : MonoBehaviour
{
    public UISprite sprite_;
    //冻住所需的图片
    public GameObject[] frozeObj_;

    void Start()
    {
        if (GameData.GetInt("Frost") == 0)
        {
            sprite_.spriteName = "jinenglan_suoding";
        }
        else
        {
            for (int i = 0; i < frozeObj_.Length; i++)
            {
                frozeObj_[i].SetActive(true);
            }
        }
    }

    void Update()
    {
    }
}
