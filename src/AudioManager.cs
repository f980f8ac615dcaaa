/*
 * Keeps one music player across scenes. In Awake a second copy destroys itself, and the first adds
 * an AudioSource if none exists and sets it to loop. Start plays clip 0, and every PlayBG stops
 * the source before Replay, which plays only when the saved setting is nonzero.
 */
using UnityEngine;

/// <summary>
/// 背景音乐管理：场景切换时保留的单例。BGM：0 菜单，1 战斗循环，4 战斗开场，6 Boss 循环。
/// GameData "BackGroundMusic" 为 0 时不播放。
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager Instance;
	public AudioClip[] BGM;
	AudioSource source;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		source = GetComponent<AudioSource>();
		if (source == null)
			source = gameObject.AddComponent<AudioSource>();
		source.loop = true;
	}

	void Start()
	{
		PlayBG(0);
	}

	public void PlayBG(int index)
	{
		PlayBG(BGM[index]);
	}

	public void PlayBG(AudioClip clip)
	{
		source.clip = clip;
		source.Stop();
		Replay();
	}

	public void Pause()
	{
		source.Pause();
	}

	public void Replay()
	{
		if (GameData.GetInt("BackGroundMusic") != 0)
			source.Play();
	}
}
