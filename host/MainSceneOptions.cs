// Stand-in for the game's MainScene file, its options popup (music and effects switches, exit, sign
// out, reset data) and the first-run tutorial (TutorialMainMgr with its bubble, dimming cover and
// touch mark, pointing at the main screen's start and shop buttons and the block upgrade).
using UnityEngine;

namespace Host
{
	public static partial class MainScene
	{
		static OptionPop MakeOptions(Transform parent)
		{
			OptionPop opt = MakePopup<OptionPop>("OptionPop", parent);
			OnTap(opt.backgroundObj, main, "AllPopupClose");
			LocalText("Title", opt, "Options", "Opciones");
			opt.bgmBtn = MakeToggle("BGMBtn", opt, "OnClickBGMBtn", "bgm", "Music", "Música");
			opt.efxBtn = MakeToggle("EFXBtn", opt, "OnCliCKEFXBtn", "efx", "Sound effects", "Efectos de sonido");
			Host.Build.Button("ExitBtn", opt, opt, "OnClickExit").gameObject.AddComponent<LocalBtn>().spriteName = "option_exit_btn";
			Host.Build.Button("SignOutBtn", opt, main, "OnClickSignOut").gameObject.AddComponent<LocalBtn>().spriteName = "option_sign_out_btn";
			Host.Build.Button("ResetBtn", opt, main, "OnClickResetData").gameObject.AddComponent<LocalBtn>().spriteName = "option_reset_btn";
			return opt;
		}

		// The switch's on/off picture is a child sprite, apart from the button's own.
		static ToggleButton MakeToggle(string name, OptionPop opt, string method, string kind, string english, string spanish)
		{
			UIButton button = Host.Build.Button(name, opt, opt, method);
			button.GetComponent<UISprite>().spriteName = "option_btn";
			ToggleButton toggle = button.gameObject.AddComponent<ToggleButton>();
			toggle.sprite = Host.Build.Sprite("Switch", toggle);
			toggle.onSpriteName = kind + "_on";
			toggle.offSpriteName = kind + "_off";
			LocalText("Label", toggle, english, spanish);
			return toggle;
		}

		static void MakeTutorial(Transform parent)
		{
			TutorialMainMgr tutorial = Host.Build.Add<TutorialMainMgr>("Tutorial", parent);
			UISprite dim = Host.Build.Sprite("DimCover", tutorial, "tutorial_dim");
			dim.depth = 100;
			tutorial.dimCover = Host.Build.Hidden(dim.gameObject);

			UISprite mark = Host.Build.Sprite("TouchMark", tutorial, "tutorial_touch");
			mark.depth = 110;
			TweenScale press = mark.gameObject.AddComponent<TweenScale>();
			press.from = Vector3.one;
			press.to = Vector3.one * 0.85f;
			press.duration = 0.4f;
			press.style = UITweener.Style.PingPong;
			tutorial.touchMark = Host.Build.Hidden(mark.gameObject).transform;

			UISprite bubbleBg = Host.Build.Sprite("Bubble", tutorial, "tutorial_bubble");
			bubbleBg.depth = 110;
			bubbleBg.gameObject.AddComponent<UIEventTrigger>();
			TutorialBubble bubble = bubbleBg.gameObject.AddComponent<TutorialBubble>();
			bubble.characterSprite = Host.Build.Sprite("Character", bubble);
			bubble.speechLabel = Host.Build.Label("Speech", bubble);
			bubble.touchFXObj = Host.Build.Hidden(Host.Build.Sprite("TouchFX", bubble, "tutorial_next").gameObject);
			tutorial.bubble = bubble;
			Host.Build.Hidden(bubble.gameObject);

			tutorial.gameStartBtn = gameStartBtn;
			tutorial.shopBtn = shopBtn;
			tutorial.blockUpgradeBtn = blockUpgradeBtn;
		}
	}
}
