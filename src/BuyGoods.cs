/*
 * Turns this object into a purchase button that, on Android only, asks the current Android
 * activity to buy its goods type. A saved "bSale" flag, set to 1 in Start if missing, gates the
 * Diamond_Seven item. While the flag is 0, Update dims the sprite and disables Diamond_Seven's
 * collider, and OnClick skips its purchase call.
 */
using UnityEngine;

public class BuyGoods : MonoBehaviour
{
	public UISprite sprite;
	LoadState state = LoadState.LOADING;
	string backstring;
	public BillListener.GoodsType good_type_;

    int back_diamond;


	void Start ()
	{
		// Only seeds a missing key, so a stored 0 survives restarts.
		if (!GameData.HasKey ("bSale")) {
            GameData.SetInt("bSale",1);
		}
	}
	void Update ()
	{
		if (sprite != null) {
			if (GameData.GetInt ("bSale")==0) {
				sprite.alpha = 0.3f;
				// When bSale is 0, only Diamond_Seven loses its collider; other types stay
				// clickable though dimmed.
				if(good_type_ == BillListener.GoodsType.Diamond_Seven )
				{
					collider.enabled = false;
				}
				else
				{
					collider.enabled = true;
				}
			} else {
				sprite.alpha = 1;
				collider.enabled = true;
            }
		} else {
			collider.enabled = true;
		}

	}

    void OnClick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject curActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    if (good_type_ == BillListener.GoodsType.Diamond_Seven)
                    {
                        // Rechecks the flag, so a click arriving before Update disables the
                        // collider sends nothing.
                        if (GameData.GetInt("bSale") == 1)
                        {
                            // The Java method receives the enum's integer value.
                            curActivity.Call("BuyGoods", (int)good_type_);
                        }
                    }
                    else
                    {
                        curActivity.Call("BuyGoods", (int)good_type_);
                    }
                }

            }
        }
        


    }


	void OnPress (bool isPressed)
	{
		if (sprite != null) {
			if (isPressed) {
				sprite.alpha = 0.3f;
			} else {
				sprite.alpha = 1;
			}
		}
	}
}
