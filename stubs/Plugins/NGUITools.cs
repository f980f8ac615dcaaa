// Stand-in for NGUI's NGUITools: plays a sound on the main camera and adds sprite children.
using UnityEngine;

public static class NGUITools
{
	public static AudioSource PlaySound (AudioClip clip)
	{
		return PlaySound (clip, 1f);
	}

	/// <summary>
	/// Unlike NGUI, which plays through the scene's AudioListener and scales by its sound volume
	/// setting, this stub plays on the main camera at the given volume.
	/// </summary>
	public static AudioSource PlaySound (AudioClip clip, float volume)
	{
		Camera cam = Camera.main;
		if (clip == null || cam == null)
			return null;
		AudioSource source = cam.GetComponent<AudioSource> ();
		if (source == null)
			source = cam.gameObject.AddComponent<AudioSource> ();
		source.PlayOneShot (clip, volume);
		return source;
	}

	public static UISprite AddSprite (GameObject go, UIAtlas atlas, string spriteName)
	{
		GameObject child = new GameObject ("Sprite");
		child.transform.parent = go.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localScale = Vector3.one;
		UISprite sprite = child.AddComponent<UISprite> ();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}
}
