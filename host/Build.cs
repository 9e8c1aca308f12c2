// Stand-in for Unity's scene and prefab files: the helpers the scene builders use to make objects
// and fill their fields the way the inspector would.
using System;
using UnityEngine;

namespace Host
{
	public static class Build
	{
		// A new object under parent (a scene root when parent is null), with the given components.
		public static GameObject Obj(string name, Component parent, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			foreach (Type type in components) go.AddComponent(type);
			return go;
		}

		public static T Add<T>(string name, Component parent) where T : Component
		{
			return Obj(name, parent).AddComponent<T>();
		}

		public static UILabel Label(string name, Component parent, string text = "")
		{
			UILabel label = Add<UILabel>(name, parent);
			label.text = text;
			return label;
		}

		public static UISprite Sprite(string name, Component parent, string spriteName = "")
		{
			UISprite sprite = Add<UISprite>(name, parent);
			sprite.spriteName = spriteName;
			return sprite;
		}

		// A button whose click calls target.method with the given arguments, as wired in the inspector.
		public static UIButton Button(string name, Component parent, MonoBehaviour target, string method, params object[] args)
		{
			UIButton button = Obj(name, parent, typeof(UISprite)).AddComponent<UIButton>();
			if (target != null) button.onClick.Add(Call(target, method, args));
			return button;
		}

		// A tap area without button states (for sprites that the code renames): the click calls
		// target.method with the given arguments.
		public static UIEventTrigger Trigger(string name, Component parent, MonoBehaviour target, string method, params object[] args)
		{
			UIEventTrigger trigger = Obj(name, parent, typeof(UISprite)).AddComponent<UIEventTrigger>();
			if (target != null) trigger.onClick.Add(Call(target, method, args));
			return trigger;
		}

		public static EventDelegate Call(MonoBehaviour target, string method, params object[] args)
		{
			EventDelegate call = new EventDelegate(target, method);
			for (int i = 0; i < args.Length; i++) call.parameters[i].obj = args[i] as UnityEngine.Object;
			return call;
		}

		// Objects that their code shows later start inactive.
		public static GameObject Hidden(GameObject go)
		{
			go.SetActive(false);
			return go;
		}
	}
}
