/*
 * Plays the music and the effects through two AudioSources on one object that survives scene
 * loads. Instance makes that object on first use when no scene holds one. The music and effect
 * switches are kept in PlayerPrefs; switching the music off stops it. Null clips are skipped.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	private const string BGM_ON_KEY = "BGMOn";
	private const string EFX_ON_KEY = "EFXOn";
	
	private static AudioManager _instance;
	
	public static AudioManager Instance
	{
		get
		{
			Load();
			return _instance;
		}
	}
	
	// Looping music; its clip is the last track asked for.
	public AudioSource bgmSource;
	// One-shot effects.
	private AudioSource efxSource;
	
	private bool isBGMOn;
	private bool isEFXOn;
	
	public bool IsBGMOn
	{
		get { return isBGMOn; }
	}
	
	public bool IsEFXOn
	{
		get { return isEFXOn; }
	}
	
	void Awake()
	{
		if(_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
		
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		efxSource = gameObject.AddComponent<AudioSource>();
		
		isBGMOn = PlayerPrefs.GetInt(BGM_ON_KEY, 1) == 1;
		isEFXOn = PlayerPrefs.GetInt(EFX_ON_KEY, 1) == 1;
	}
	
	public static void Load()
	{
		// AddComponent runs Awake at once, which claims _instance.
		if(_instance == null)
		{
			new GameObject("AudioManager").AddComponent<AudioManager>();
		}
	}
	
	public void Play(AudioClip clip)
	{
		if(clip == null || !isEFXOn)
		{
			return;
		}
		efxSource.PlayOneShot(clip);
	}
	
	public void PlayBGM(AudioClip clip)
	{
		// The track already playing goes on without a restart.
		if(bgmSource.clip == clip && bgmSource.isPlaying)
		{
			return;
		}
		bgmSource.clip = clip;
		
		if(isBGMOn && clip != null)
		{
			bgmSource.Play();
		}
		else
		{
			bgmSource.Stop();
		}
	}
	
	public void StopBGM()
	{
		bgmSource.Stop();
	}
	
	public void SetBGMOn(bool isOn)
	{
		isBGMOn = isOn;
		PlayerPrefs.SetInt(BGM_ON_KEY, isOn ? 1 : 0);
		PlayerPrefs.Save();
		
		if(!isOn)
		{
			bgmSource.Stop();
		}
	}
	
	public void SetETCOn(bool isOn)
	{
		isEFXOn = isOn;
		PlayerPrefs.SetInt(EFX_ON_KEY, isOn ? 1 : 0);
		PlayerPrefs.Save();
	}
}
