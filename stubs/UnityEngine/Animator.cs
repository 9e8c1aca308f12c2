// Stand-in for Unity's engine: Animator. Animation clips are replaced by timed calls that the scene
// setup declares with AddClip; a clip runs in scaled time while the object is active and enabled.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[Serializable]
		class ClipCall
		{
			public string trigger;
			public float time;
			public Action call;
		}

		static readonly List<Animator> s_Playing = new List<Animator>();

		[SerializeField] List<ClipCall> m_Clips = new List<ClipCall>();
		readonly List<ClipCall> m_Pending = new List<ClipCall>();
		float m_ClipTime;

		// trigger null = the clip that plays whenever the object is enabled; else SetTrigger(trigger)'s.
		public void AddClip(string trigger, float time, Action call)
		{
			m_Clips.Add(new ClipCall { trigger = trigger, time = time, call = call });
		}

		// A trigger without a clip of its own leaves the running clip alone.
		public void SetTrigger(string name)
		{
			if (isActiveAndEnabled && m_Clips.Exists(c => c.trigger == name))
				PlayClip(name);
		}

		// No clip here waits on a parameter.
		public void SetBool(string name, bool value) { }

		void PlayClip(string trigger)
		{
			m_Pending.Clear();
			m_ClipTime = 0f;
			foreach (ClipCall c in m_Clips)
				if (c.trigger == trigger)
					m_Pending.Add(c);
			m_Pending.Sort((a, b) => a.time.CompareTo(b.time));
			if (m_Pending.Count > 0 && !s_Playing.Contains(this))
				s_Playing.Add(this);
		}

		internal override void EngineEnable() { PlayClip(null); }

		internal override void EngineDisable()
		{
			m_Pending.Clear();
			s_Playing.Remove(this);
		}

		// Once a frame: advances each playing clip and fires the calls whose time has come.
		internal static void TickAll()
		{
			foreach (Animator a in s_Playing.ToArray())
			{
				if (!a.isActiveAndEnabled)
					continue;
				a.m_ClipTime += Time.deltaTime;
				while (a.m_Pending.Count > 0 && a.m_Pending[0].time <= a.m_ClipTime + 1e-5f && a.isActiveAndEnabled)
				{
					ClipCall c = a.m_Pending[0];
					a.m_Pending.RemoveAt(0);
					try { c.call(); }
					catch (Exception e) { Debug.LogException(e); }
				}
				if (a.m_Pending.Count == 0)
					s_Playing.Remove(a);
			}
		}

		internal static void Clear() { s_Playing.Clear(); }
	}
}
