using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's clips, loaded once from Resources/Audios and looked up by name.
/// </summary>
public class AudioManagerClass : MonoBehaviour
{
	public const string AUDIO_HERO_WATERDOWN = "hero_waterDown";
	public const string AUDIO_HERO_DEAD = "hero_dead";
	public const string AUDIO_HERO_HIT = "hero_hit";
	public const string AUDIO_GAMEING_FINDXUNZHANG = "gameing_findXunzhang";
	public const string AUDIO_GAMEING_FINDDIAMOND = "gameing_findDiamond";
	public const string AUDIO_GAMEOVER_LEVELUP = "gameover_levelUp";
	public const string STR_AUDIO_PRE = "Audios";

	private static Dictionary<string, AudioClip> dicClips;

	public static void InitAllAudio()
	{
		if (dicClips != null)
		{
			return;
		}
		dicClips = new Dictionary<string, AudioClip>();
		foreach (AudioClip clip in Resources.LoadAll<AudioClip>(STR_AUDIO_PRE))
		{
			dicClips[clip.name] = clip;
		}
	}

	private static AudioClip GetClip(string strName)
	{
		InitAllAudio();
		AudioClip clip;
		dicClips.TryGetValue(strName, out clip);
		return clip;
	}

	/// <summary>
	/// Plays the clip from a new object tagged "Audio" at the position; it removes itself when a clip that
	/// does not loop has ended.
	/// </summary>
	public static void PlayClip(string strName, Vector3 vecPos, bool bLoop = false)
	{
		GameObject obj_Audio = new GameObject("Audio_" + strName);
		obj_Audio.tag = "Audio";
		obj_Audio.transform.position = vecPos;
		AudioSource m_cSource = obj_Audio.AddComponent<AudioSource>();
		m_cSource.clip = GetClip(strName);
		m_cSource.loop = bLoop;
		m_cSource.Play();
		if (!bLoop)
		{
			Destroy(obj_Audio, m_cSource.clip != null ? m_cSource.clip.length : 0f);
		}
	}

	public void PlayClipAtName(GameObject obj, bool bLoop, string strName)
	{
		AudioSource m_cSource = obj.GetComponent<AudioSource>();
		if (m_cSource == null)
		{
			m_cSource = obj.AddComponent<AudioSource>();
		}
		m_cSource.clip = GetClip(strName);
		m_cSource.loop = bLoop;
		m_cSource.Play();
	}

	/// <summary>
	/// Plays the clip that the object's own AudioSource holds, if it has one.
	/// </summary>
	public void PlaySingleClip(GameObject obj, bool bLoop)
	{
		AudioSource m_cSource = obj.GetComponent<AudioSource>();
		if (m_cSource != null)
		{
			m_cSource.loop = bLoop;
			m_cSource.Play();
		}
	}
}
