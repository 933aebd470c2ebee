using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects that SoundConfig names. Music and effects are
/// switched on or off and have their own volume; all four are kept in PlayerPrefs.
/// </summary>
public class SoundManager : ISingleton<SoundManager>
{
	public bool IsOpenBackground_ = true;
	public bool IsOpenEffect_ = true;
	private float _fMusicVolume = 1.0f;
	private float _fEffectVolume = 1.0f;
	private Dictionary<string, AudioClip> _clipDict = new Dictionary<string, AudioClip>();
	private AudioSource _backgroundSource;
	private AudioSource _effectSource;
	private int _nLoading;

	public SoundManager()
	{
		IsOpenBackground_ = PlayerPrefs.GetInt("IsOpenBackground", 1) == 1;
		IsOpenEffect_ = PlayerPrefs.GetInt("IsOpenEffect", 1) == 1;
		// Stored as invariant-culture strings, as SaveVolume writes them, so "0.5" reads back the
		// same under a locale that uses a decimal comma.
		_fMusicVolume = float.Parse(PlayerPrefs.GetString("MusicVolume", "1"), System.Globalization.CultureInfo.InvariantCulture);
		_fEffectVolume = float.Parse(PlayerPrefs.GetString("EffectVolume", "1"), System.Globalization.CultureInfo.InvariantCulture);
		// One object, kept across scene loads, holds separate sources for music and effects, so
		// each has its own clip, volume and mute.
		GameObject go = new GameObject("SoundManager");
		Object.DontDestroyOnLoad(go);
		_backgroundSource = go.AddComponent<AudioSource>();
		_effectSource = go.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Loads every clip that SoundConfig names from "Sound/", then broadcasts EN_SOUND_COMPLETE.
	/// </summary>
	public void Init(List<string> soundNames)
	{
		// This is set before any request goes out, and failed loads also count down, so
		// EN_SOUND_COMPLETE is sent once, after all requests have returned. An empty list gives no
		// callback, hence the broadcast below.
		_nLoading = soundNames.Count;
		foreach (string name in soundNames)
		{
			DownLoadResources.Instance().ResourcesDownload("Sound/", name, LoadClipCallBack);
		}
		if (soundNames.Count == 0)
		{
			Messenger.Broadcast(SystemEventType.EN_SOUND_COMPLETE);
		}
	}

	private void LoadClipCallBack(Object obj, DownLoadResult result)
	{
		if (obj != null && result == DownLoadResult.DRT_SUCCEED)
		{
			AudioClip clip = new AudioClip();
			clip.name = obj.name;
			_clipDict[obj.name] = clip;
		}
		if (--_nLoading == 0)
		{
			Messenger.Broadcast(SystemEventType.EN_SOUND_COMPLETE);
		}
	}

	public void PlayBackgroundAudio(string strName, bool bLoop = true)
	{
		AudioClip clip;
		if (!_clipDict.TryGetValue(strName, out clip))
		{
			return;
		}
		_backgroundSource.clip = clip;
		_backgroundSource.loop = bLoop;
		_backgroundSource.volume = _fMusicVolume;
		// Music still plays while switched off, only muted, so SetBackgroundOnOrOff can bring it
		// back by unmuting it.
		_backgroundSource.mute = !IsOpenBackground_;
		_backgroundSource.Play();
	}

	/// <summary>Plays an effect; bOneShot plays it over the one already playing.</summary>
	public void PlayAudio(string strName, bool bLoop = false, bool bOneShot = true)
	{
		AudioClip clip;
		// With effects off nothing starts at all, unlike music, which plays muted.
		if (!IsOpenEffect_ || !_clipDict.TryGetValue(strName, out clip))
		{
			return;
		}
		if (bOneShot)
		{
			_effectSource.PlayOneShot(clip, _fEffectVolume);
			return;
		}
		_effectSource.clip = clip;
		_effectSource.loop = bLoop;
		_effectSource.volume = _fEffectVolume;
		_effectSource.Play();
	}

	public void SetBackgroundOnOrOff(bool bOpen)
	{
		IsOpenBackground_ = bOpen;
		_backgroundSource.mute = !bOpen;
		PlayerPrefs.SetInt("IsOpenBackground", bOpen ? 1 : 0);
	}

	public void SetEffieOnOrOff(bool bOpen)
	{
		IsOpenEffect_ = bOpen;
		if (!bOpen)
		{
			_effectSource.Stop();
		}
		PlayerPrefs.SetInt("IsOpenEffect", bOpen ? 1 : 0);
	}

	public float GetMusicVolume()
	{
		return _fMusicVolume;
	}

	public float GetEffectVolume()
	{
		return _fEffectVolume;
	}

	/// <summary>
	/// The new volume is not kept in PlayerPrefs until SaveVolume is called.
	/// </summary>
	public void SetMusicVolume(float fVolume)
	{
		_fMusicVolume = fVolume;
		_backgroundSource.volume = fVolume;
	}

	public void SetEffectVolume(float fVolume)
	{
		_fEffectVolume = fVolume;
		_effectSource.volume = fVolume;
	}

	public void SaveVolume()
	{
		PlayerPrefs.SetString("MusicVolume", _fMusicVolume.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.SetString("EffectVolume", _fEffectVolume.ToString(System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
}
