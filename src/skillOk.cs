using UnityEngine;

public class skillOk : MonoBehaviour {
	public UISprite black_sprite;
	public UISprite skill_name;
	public GameObject sprites_obj;
	private string[] sprites = { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12", "13" };
	private float timeadd;
	private int spriteIndex;
	void Start ()
	{
		black_sprite = GetComponent<UISprite> ();
	}
	void Update ()
	{
		if (black_sprite.fillAmount <= 0) {
			sprites_obj.SetActive (true);
			// The sound plays only on the first frame after fill reaches 0, because both counters
			// are still at 0 then.
			if (spriteIndex == 0 && timeadd == 0) {
				NGUITools.PlaySound (Resources.Load ("Audio/Sound/skillOk") as AudioClip);
			}
			// Steps through the 13 frames at roughly one per 0.04 seconds, then hides them until
			// fill rises again and resets both counters.
			if (spriteIndex < 13) {
				timeadd += Time.deltaTime;
				if (timeadd > 0.04f) {
					skill_name.spriteName = sprites [spriteIndex];
					spriteIndex++;
					timeadd = 0;
				}
			} else {
				sprites_obj.SetActive (false);
			}
		} else {
			sprites_obj.SetActive (false);
			spriteIndex = 0;
			timeadd = 0;
		}
	}
}
