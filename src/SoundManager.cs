/*
 * Plays looping background music on one AudioSource added to this object and one-shot effects on
 * child objects, reading mute flags from PlayerPrefs at Start. Instance is set in Awake, so
 * callers before that see null. Clips load through Util's cached Resources loader under "Sounds/".
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
	private AudioSource bgm;
	private AudioClip bgmBackupClip;

	public bool bgmMute = false;
	public bool soundMute = false;
	
	public static SoundManager Instance = null;
	
	void Awake()
	{
		DontDestroyOnLoad (this.gameObject);
		Instance = this;
	}

	void Start()
	{
		int _BGM = 0;
		int _Sound = 0;

		if(PlayerPrefs.HasKey("BGM") == true)
		{
			_BGM = PlayerPrefs.GetInt("BGM");
		}

		if(PlayerPrefs.HasKey("Sound") == true)
		{
			_Sound = PlayerPrefs.GetInt("Sound");
		}

		// A stored value of 1 means muted; any other value or a missing key leaves sound on.
		if(_BGM == 1)
		{
			bgmMute = true;
		}
		else
		{
			bgmMute = false;
		}
		
		if(_Sound == 1)
		{
			soundMute = true;
		}
		else
		{
			soundMute = false;
		}

		init();
		// A PlayBGM before Start already made the source with the default mute.
		bgm.mute = bgmMute;
	}

	private void init()
	{
		// Repeated calls keep a single music source.
		if(bgm != null)
			return;
		
		bgm = this.gameObject.AddComponent<AudioSource>();
		bgm.loop = true;
		bgm.mute = bgmMute;
	}

	public void BGMMute(bool _mute)
	{
		bgmMute = _mute;
		bgm.mute = _mute;
	}

	public void BGMVolume(float value)
	{
		bgm.volume = value;
	}
	
	public void PlayBGM( string path )
	{
		init();
		PlayBGM(path, true);
	}

	/// <summary>
	/// Uses bgm without init, so Start or the one-argument overload must have created it first.
	/// </summary>
	public void PlayBGM( string path, bool loop )
	{
		bgm.clip = Util.Instance.LoadPrefab("Sounds/" + path) as AudioClip;
		bgm.Play();
		bgm.loop = loop;
	}

	public void StopBGM()
	{
		bgm.Stop();
	}

	public void PushBGM( string path )
	{
		// Only one clip is remembered; a second push overwrites it.
		bgmBackupClip = bgm.clip;
		PlayBGM( path );
	}

	public void PopBGM()
	{
		bgm.clip = bgmBackupClip;
		bgm.Play();
	}
	
	public AudioSource PlaySound( string path, float delay = 0.0f, Vector3 pos = new Vector3(), bool loop = false )
	{
		GameObject obj = new GameObject( path );
		obj.transform.parent = this.transform;
		obj.transform.position = pos;
		
		AudioSource audio = obj.AddComponent<AudioSource>();
		audio.clip = Util.Instance.LoadPrefab("Sounds/" + path) as AudioClip;

		audio.mute = soundMute;
		
		audio.minDistance = 5.0f;
		audio.maxDistance = 20.0f;
		audio.loop = loop;
		audio.volume = 1.0f;
		
		if(audio.clip == null)
		{
			Debug.Log("PlaySound error : no file " + path);
			Destroy(obj);
			return null;
		}
		
		// Non-looping effects get an AutoDestory timed for clip length plus delay, so a 2 s clip
		// with a 0.5 s delay is removed after 2.5 s; looping effects get no timer.
		if(!loop)
		{
			AutoDestory auto = obj.AddComponent<AutoDestory>() as AutoDestory;
			auto.fDestoryDelay = audio.clip.length + delay;
		}
		
		if(delay > 0.0f)
		{
			StartCoroutine(DelaySound(audio, delay));
		}
		else
		{
			audio.Play();
		}
		
		
		return audio;
	}
	
	IEnumerator DelaySound( AudioSource audio, float delay )
	{
		yield return new WaitForSeconds(delay);
		
		audio.Play();
	}
}
