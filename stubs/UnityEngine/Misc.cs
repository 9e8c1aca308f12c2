// Stand-in for Unity's engine: audio (AudioClip, AudioSource), Camera, the Social sign-in platform,
// and the Android Java bridge (never reached off Android).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
		public float length { get { return 0f; } }
	}

	// Plays nothing audible: keeps what would be playing, by the player's unscaled clock.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;

		bool m_Playing;
		double m_PlayStart;
		double m_OneShotEnd = -1;

		public bool isPlaying
		{
			get
			{
				double now = Time.s_UnscaledTime;
				bool main = m_Playing && clip != null && (loop || now < m_PlayStart + clip.length);
				return isActiveAndEnabled && (main || now < m_OneShotEnd);
			}
		}

		public void Play()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			m_Playing = clip != null;
			m_PlayStart = Time.s_UnscaledTime;
		}

		public void Stop() { m_Playing = false; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null && isActiveAndEnabled)
				m_OneShotEnd = Math.Max(m_OneShotEnd, Time.s_UnscaledTime + clip.length);
		}

		internal override void EngineDisable()
		{
			m_Playing = false;
			m_OneShotEnd = -1;
		}
	}

	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f;

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindObjects(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.isActiveAndEnabled && c.CompareTag("MainCamera"))
						return c;
				}
				return null;
			}
		}
	}

	public static class Social
	{
		class LocalUser : ILocalUser
		{
			bool m_Authenticated;
			public bool authenticated { get { return m_Authenticated; } }
			public string userName { get { return m_Authenticated ? Environment.UserName : ""; } }
			public string id { get { return m_Authenticated ? Environment.UserName : "0"; } }
			public void Authenticate(Action<bool> callback)
			{
				m_Authenticated = true;
				if (callback != null)
					callback(true);
			}
		}

		// The machine's own platform: the user signs in as the machine's user.
		class LocalPlatform : ISocialPlatform
		{
			readonly LocalUser m_User = new LocalUser();
			public ILocalUser localUser { get { return m_User; } }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback)
			{
				Console.Out.WriteLine("[Social] " + achievementID + " progress " + progress);
				if (callback != null)
					callback(m_User.authenticated);
			}
			public void ShowAchievementsUI() { Console.Out.WriteLine("[Social] achievements"); }
		}

		public static ISocialPlatform Active { get; set; } = new LocalPlatform();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}

	// Java objects exist only on Android; here every call reports that and gives the default value.
	public class AndroidJavaObject
	{
		protected readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		T NoJava<T>(string member)
		{
			Debug.LogError("AndroidJavaObject: no Java VM for " + m_ClassName + "." + member);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { NoJava<object>(methodName); }
		public T Call<T>(string methodName, params object[] args) { return NoJava<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { NoJava<object>(methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { return NoJava<T>(methodName); }
		public T GetStatic<T>(string fieldName) { return NoJava<T>(fieldName); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		void Authenticate(System.Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, System.Action<bool> callback);
		void ShowAchievementsUI();
	}
}
