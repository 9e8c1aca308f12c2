// Stand-in for the game's TitleScene file: builds the title screen in code. TitleMgr sits on "Title"
// with the logo, the loading dots, the title picture and the touch prompt under it (the whole
// "Title" object goes once MainScene is loaded on top); the touch area takes a touch at any time
// (TitleMgr ignores it until loading is done). The background with its clouds and twinkling stars
// stays under the main screen.
using UnityEngine;

namespace Host
{
	public static class TitleScene
	{
		public static void Build()
		{
			GameObject sound = Scenes.MakeSoundList();
			GameObject ui = Scenes.MakeUIRoot("TitleUI");

			MakeBackground(ui.transform);

			TitleMgr title = Host.Build.Add<TitleMgr>("Title", ui.transform);
			title.fenviVikLogo = Host.Build.Hidden(Host.Build.Sprite("Logo", title, "company_logo").gameObject);

			LoadingMgr loading = Host.Build.Add<LoadingMgr>("Loading", title);
			loading.pointImg = Host.Build.Sprite("Point", loading, "loading_point");
			title.loadingMgr = Host.Build.Hidden(loading.gameObject);

			UISprite titleImg = Host.Build.Sprite("TitleImage", title);
			titleImg.gameObject.AddComponent<LocalSprite>().spriteName = "title";
			title.titleObj = Host.Build.Hidden(titleImg.gameObject);

			UILabel touch = Host.Build.Label("TouchScreen", title);
			touch.gameObject.AddComponent<LocalLabel>().text = new string[] { "Touch the screen", "Toca la pantalla" };
			TweenAlpha blink = touch.gameObject.AddComponent<TweenAlpha>();
			blink.from = 1f;
			blink.to = 0.2f;
			blink.style = UITweener.Style.PingPong;
			title.touchScreenObj = Host.Build.Hidden(touch.gameObject);

			Host.Build.Trigger("TouchArea", title, title, "OnTouchScreen");

			sound.SetActive(true);
			ui.SetActive(true);
		}

		// Sky with clouds drifting by (Cloud moves its child sprites) and stars that twinkle now and
		// then (Twinkle switches each sprite and its tweens on for two seconds).
		static void MakeBackground(Transform parent)
		{
			UISprite bg = Host.Build.Sprite("Background", parent, "title_bg");
			Cloud cloud = Host.Build.Add<Cloud>("Clouds", bg);
			for (int i = 1; i <= 3; i++)
				Host.Build.Sprite("Cloud" + i, cloud, "cloud_0" + i).enabled = false;
			for (int i = 1; i <= 3; i++)
			{
				UISprite star = Host.Build.Sprite("Twinkle" + i, bg, "twinkle_star");
				star.transform.localPosition = new Vector3(-200f + 180f * i, 400f - 60f * i, 0f);
				TweenScale scale = star.gameObject.AddComponent<TweenScale>();
				scale.from = Vector3.one * 0.6f;
				scale.to = Vector3.one;
				scale.style = UITweener.Style.PingPong;
				star.gameObject.AddComponent<Twinkle>();
			}
		}
	}
}
