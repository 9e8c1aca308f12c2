// Stand-in for Unity's engine: audio (AudioClip, AudioSource), Camera, Social (the sign-in
// platform's front: Play Games, activated or not), and the Android Java bridge (never reached off
// Android).
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// Plays nothing audible: keeps what would be playing. A clip has no length here, so only a
	// looping clip goes on playing (until Stop or the source is disabled); a one-shot ends at once
	// and its clip's name is kept in OneShotsPlayed, for the start program to show.
	public class AudioSource : Behaviour
	{
		public static readonly List<string> OneShotsPlayed = new List<string>();

		public AudioClip clip;
		public bool loop;

		bool m_Playing;

		public bool isPlaying { get { return isActiveAndEnabled && m_Playing && clip != null && loop; } }

		public void Play()
		{
			if (CanPlay())
				m_Playing = clip != null;
		}

		public void Stop() { m_Playing = false; }

		public void PlayOneShot(AudioClip clip)
		{
			if (CanPlay() && clip != null)
				OneShotsPlayed.Add(clip.name);
		}

		bool CanPlay()
		{
			if (isActiveAndEnabled)
				return true;
			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}

		internal override void EngineDisable() { m_Playing = false; }
	}

	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f;
	}

	public static class Social
	{
		// PlayGamesPlatform.Activate makes it the active platform; it is the one here from the start.
		public static ISocialPlatform Active { get; set; } = GooglePlayGames.PlayGamesPlatform.Instance;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
	}

	// Java objects exist only on Android; here every call reports that and gives the default value.
	public class AndroidJavaObject
	{
		protected readonly string m_ClassName;

		public AndroidJavaObject(string className) { m_ClassName = className; }

		T NoJava<T>(string member)
		{
			Debug.LogError("AndroidJavaObject: no Java VM for " + m_ClassName + "." + member);
			return default(T);
		}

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
	}
}
