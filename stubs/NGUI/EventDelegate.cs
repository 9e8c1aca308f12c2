// Stand-in for NGUI's EventDelegate: a call to a method named on a MonoBehaviour (found by
// reflection, non-public ones and base classes' included, with one Parameter slot per argument) or
// to a callback, and the helpers that keep and run lists of them. Serializable, so a copied object
// keeps its wired calls, aimed at the copies.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		[NonSerialized] public Type expectedType = typeof(void);
		[SerializeField] object mValue;

		public Parameter() { }
		public Parameter(object val) { mValue = val; }

		public object value
		{
			get { return mValue ?? obj; }
			set { mValue = value; }
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Callback mCallback;
	[SerializeField] Parameter[] mParameters;
	MethodInfo mMethod;
	bool mCached;

	public EventDelegate(Callback call)
	{
		mCallback = call;
		mTarget = call.Target as MonoBehaviour;
		if ((object)mTarget != null) mMethodName = call.Method.Name;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	// One slot per argument of the method, to be filled before Execute.
	public Parameter[] parameters
	{
		get { Cache(); return mParameters; }
	}

	void Cache()
	{
		if (mCached || mCallback != null || (object)mTarget == null) return;
		mCached = true;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type type = mTarget.GetType(); type != null && mMethod == null; type = type.BaseType)
			mMethod = Array.Find(type.GetMethods(flags), m => m.Name == mMethodName);
		if (mMethod == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return;
		}
		ParameterInfo[] info = mMethod.GetParameters();
		if (mParameters == null || mParameters.Length != info.Length)
		{
			// Slots copied with the object are kept.
			mParameters = new Parameter[info.Length];
			for (int i = 0; i < info.Length; i++)
				mParameters[i] = new Parameter();
		}
		for (int i = 0; i < info.Length; i++)
			mParameters[i].expectedType = info[i].ParameterType;
	}

	// Runs the call; false when there is nothing to run (destroyed target, unknown method).
	public bool Execute()
	{
		if ((object)mTarget != null && mTarget == null) return false;
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		Cache();
		if (mMethod == null) return false;
		object[] args = null;
		if (mParameters.Length > 0)
		{
			args = new object[mParameters.Length];
			for (int i = 0; i < args.Length; i++)
				args[i] = mParameters[i].value;
		}
		mMethod.Invoke(mTarget, args);
		return true;
	}

	// Two delegates are the same when they call the same method on the same target (as in NGUI).
	public override bool Equals(object obj)
	{
		EventDelegate other = obj as EventDelegate;
		if (other == null) return false;
		if ((object)mTarget == null || (object)other.mTarget == null) return Equals(mCallback, other.mCallback);
		return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	public override int GetHashCode()
	{
		return mMethodName != null ? mMethodName.GetHashCode() : (mCallback != null ? mCallback.GetHashCode() : 0);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// A call may change the list; run what it held when the run began.
		foreach (EventDelegate del in list.ToArray())
		{
			if (del == null) continue;
			try
			{
				del.Execute();
			}
			catch (Exception ex)
			{
				Debug.LogError((ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex).ToString());
			}
		}
	}

	// Adds unless an equal delegate is already there.
	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (!list.Contains(ev)) list.Add(ev);
	}
}
