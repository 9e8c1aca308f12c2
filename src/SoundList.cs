/*
 * Holds the game's audio clips in a singleton that survives scene loads. Awake claims the instance
 * if it is still empty. Start then destroys any later copy and keeps the owner alive with
 * DontDestroyOnLoad. Load creates an empty holder when none was placed in a scene; that holder's
 * clips stay unassigned.
 */
using UnityEngine;

public class SoundList : MonoBehaviour
{
	private static SoundList _instance;
	
	public static SoundList Instance
	{
		get
		{
			return _instance;
		}
	}
	
	public AudioClip BGM_MAIN;
	public AudioClip BGM_TROUPE;
	public AudioClip FX_GOLD;
	public AudioClip FX_UPGRADE;
	public AudioClip FX_BTN_POPUP;
	public AudioClip FX_BTN_GAME_START;
	public AudioClip BGM_IN_GAME;
	public AudioClip BGM_FEVER;
	public AudioClip BGM_BEST_SCORE;
	public AudioClip FX_FEVER_SHOUT;
	public AudioClip FX_RESULT;
	public AudioClip FX_READY;
	public AudioClip FX_GO;
	public AudioClip FX_BLOCK_MATCH;
	public AudioClip FX_BLOCK_FEVER_MATCH;
	public AudioClip FX_ANIMAL_GET;
	public AudioClip FX_TIME_WARNING;
	public AudioClip FX_MISS_MATCH;
	public AudioClip FX_TIME_UP;
	public AudioClip FX_POWER_UP;
	public AudioClip FX_BOMB;
	public AudioClip FX_COPY;
	public AudioClip FX_EASY_COMBO;
	
	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
		}
	}
	
	void Start()
	{
		if(_instance != null && _instance != this)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public static void Load()
	{
		// AddComponent runs Awake immediately, so the new component has already claimed _instance
		// before this assignment.
		if(_instance == null)
		{
			GameObject obj = new GameObject("SondList");
			_instance = obj.AddComponent<SoundList>();
		}
	}
}
