// Stand-in for the game's prefab files used by GameScene (and the stage select's animals): each
// prefab is built in code with what its users take from it, outside the running scene.
using UnityEngine;
using GAME;

namespace Host
{
	public static class GamePrefabs
	{
		public static GameObject BlockPrefab;
		public static GameObject MonsterPrefab;
		public static GameObject StageAnimalPrefab;
		public static GameObject ComboCountPrefab;
		public static GameObject DamageEffectPrefab;
		public static GameObject PenguinPrefab;
		public static GameObject NormalRemoveFxPrefab;
		public static GameObject EasyComboFxPrefab;
		public static GameObject BombLineFXPrefab;
		public static GameObject BombExplosionFXPrefab;
		public static GameObject StarPrefab;

		public static void Register()
		{
			BlockPrefab = MakeBlock();

			MonsterPrefab = MakeMonster("Monster");
			StageAnimalPrefab = MakeMonster("StageAnimal");
			ComboCountPrefab = MakeComboCount();
			DamageEffectPrefab = MakeDamageEffect();
			PenguinPrefab = MakePenguin();
			NormalRemoveFxPrefab = MakeNormalRemoveFx();
			EasyComboFxPrefab = MakeEasyComboFx();
			BombLineFXPrefab = MakeBombLineFX();
			BombExplosionFXPrefab = MakeBombExplosionFX();
			StarPrefab = MakeStar();
		}

		// Block.cs: sprite shows the symbol, fg is the miss / symbol-swap overlay, twScale on the
		// block, twColor on the sprite for the hint; GameManager adds its press to UIEventTrigger.
		static GameObject MakeBlock()
		{
			// Registered before Block's static constructor loads it; set again for a restarted player.
			GameObject go = Player.CreatePrefab("Block");
			Player.RegisterPrefab("Block", go);
			Block block = go.AddComponent<Block>();
			GAME.Block.blockPrefab = go;
			block.sprite = go.AddComponent<UISprite>();
			block.sprite.width = GAME.Block.IMG_SIZE_WIDTH;
			block.sprite.height = GAME.Block.IMG_SIZE_HEIGHT;
			block.sprite.depth = 10;
			block.fg = Build.Sprite("fg", go.transform);
			block.fg.depth = 11;
			block.fg.enabled = false;
			block.twScale = go.AddComponent<TweenScale>();
			block.twScale.from = Vector3.one;
			block.twScale.to = Vector3.one * 1.1f;
			block.twScale.enabled = false;
			block.twColor = go.AddComponent<TweenColor>();
			block.twColor.from = Color.white;
			block.twColor.to = new Color(0.6f, 0.6f, 0.6f, 1f);
			block.twColor.duration = 0.5f;
			block.twColor.style = UITweener.Style.PingPong;
			block.twColor.enabled = false;
			go.AddComponent<UIEventTrigger>();
			return go;
		}

		// Monster.cs: the Animator takes the Appear / Hit / BigHit / Catch / Bye triggers (the
		// catch itself is timed by CatchFXMgr, so no clip end is waited for); monSprite is a child.
		static GameObject MakeMonster(string name)
		{
			GameObject go = Player.CreatePrefab(name);
			Monster monster = go.AddComponent<Monster>();
			monster.anim = go.AddComponent<Animator>();
			monster.monSprite = Build.Sprite("Sprite", go.transform);
			monster.monSprite.depth = 16;
			return go;
		}

		// ComboCount.cs: the label, TweenAlpha (whose onFinished ComboChecker hooks) and
		// TweenPosition on the same object; Show enables the tweens.
		static GameObject MakeComboCount()
		{
			GameObject go = Player.CreatePrefab("ComboCount");
			ComboCount count = go.AddComponent<ComboCount>();
			count.label = go.AddComponent<UILabel>();
			count.label.depth = 40;
			TweenAlpha alpha = go.AddComponent<TweenAlpha>();
			alpha.from = 1f;
			alpha.to = 0f;
			alpha.delay = 0.3f;
			alpha.duration = 0.4f;
			alpha.enabled = false;
			TweenPosition position = go.AddComponent<TweenPosition>();
			position.from = Vector3.zero;
			position.to = new Vector3(0f, 60f, 0f);
			position.duration = 0.7f;
			position.enabled = false;
			return go;
		}

		// GAME.DamageEffect: the "Start" trigger's clip ends in End, which returns it to the pool.
		static GameObject MakeDamageEffect()
		{
			GameObject go = Player.CreatePrefab("DamageEffect");
			DamageEffect effect = go.AddComponent<DamageEffect>();
			effect.anim = go.AddComponent<Animator>();
			effect.anim.AddClip("Start", 0.6f, effect.End);
			effect.damagelabel = Build.Label("Damage", go.transform);
			effect.damagelabel.depth = 41;
			return go;
		}

		// Penguin.cs: arm (depth swapped on the catch), running legs and dust children.
		static GameObject MakePenguin()
		{
			GameObject go = Player.CreatePrefab("Penguin");
			Penguin penguin = go.AddComponent<Penguin>();
			Build.Sprite("Body", go.transform, "penguin_body").depth = 20;
			penguin.armSprite = Build.Sprite("Arm", go.transform, "penguin_arm");
			penguin.armObj = penguin.armSprite.gameObject;
			penguin.legSprite = Build.Sprite("Leg", go.transform, "penguin_leg");
			penguin.legSprite.depth = 19;
			penguin.dustObj = Build.Hidden(Build.Sprite("Dust", go.transform, "penguin_dust").gameObject);
			return go;
		}

		// NormalRemoveFx.cs: circle and star images it tweens.
		static GameObject MakeNormalRemoveFx()
		{
			GameObject go = Player.CreatePrefab("NormalRemoveFx");
			NormalRemoveFx fx = go.AddComponent<NormalRemoveFx>();
			fx.circleImg = Build.Sprite("Circle", go.transform, "remove_circle");
			fx.starImg = Build.Sprite("Star", go.transform, "remove_star");
			fx.circleImg.depth = fx.starImg.depth = 30;
			return go;
		}

		// EasyComboFx.cs: a text child with TweenAlpha and TweenPosition; the alpha tween's end
		// calls OnFinished, which hands the effect back to BlockEffectMgr (its parent).
		static GameObject MakeEasyComboFx()
		{
			GameObject go = Player.CreatePrefab("EasyComboFx");
			EasyComboFx fx = go.AddComponent<EasyComboFx>();
			fx.timeUpObj = Build.Sprite("EasyComboText", go.transform, "item_easycombo_text").gameObject;
			AddFadeUp(fx.timeUpObj, fx, "OnFinished");
			return go;
		}

		// PowerUpFx.cs (BlockEffectMgr's scene pool): text child with TweenAlpha / TweenPosition (end → OnFinished) and a
		// sprite-animation sparkle.
		public static void FillPowerUpFx(GameObject go)
		{
			PowerUpFx fx = go.AddComponent<PowerUpFx>();
			fx.powerUpObj = Build.Sprite("PowerUpText", go.transform, "item_powerup_text").gameObject;
			AddFadeUp(fx.powerUpObj, fx, "OnFinished");
			UISprite sparkle = Build.Sprite("Sparkle", go.transform, "powerup_twinkle");
			fx.twinkleAni = sparkle.gameObject.AddComponent<UISpriteAnimation>();
			fx.twinkleAni.spriteNames = new string[] { "powerup_twinkle_1", "powerup_twinkle_2", "powerup_twinkle_3" };
			fx.twinkleAni.loop = false;
		}

		static void AddFadeUp(GameObject go, MonoBehaviour target, string finished)
		{
			TweenAlpha alpha = go.AddComponent<TweenAlpha>();
			alpha.from = 1f;
			alpha.to = 0f;
			alpha.delay = 0.3f;
			alpha.duration = 0.4f;
			alpha.enabled = false;
			alpha.onFinished.Add(new EventDelegate(target, finished));
			TweenPosition position = go.AddComponent<TweenPosition>();
			position.from = Vector3.zero;
			position.to = new Vector3(0f, 80f, 0f);
			position.duration = 0.7f;
			position.enabled = false;
		}

		// BombLineFX.cs: the fuse line it stretches and the circle at its end.
		static GameObject MakeBombLineFX()
		{
			GameObject go = Player.CreatePrefab("BombLineFX");
			BombLineFX fx = go.AddComponent<BombLineFX>();
			fx.lineSprite = Build.Sprite("Line", go.transform, "bomb_line");
			fx.circleSprite = Build.Sprite("Circle", go.transform, "bomb_circle");
			fx.lineSprite.depth = fx.circleSprite.depth = 31;
			return go;
		}

		// BombExplosionFX.cs: the image it fades out.
		static GameObject MakeBombExplosionFX()
		{
			GameObject go = Player.CreatePrefab("BombExplosionFX");
			BombExplosionFX fx = go.AddComponent<BombExplosionFX>();
			fx.img = go.AddComponent<UISprite>();
			fx.img.spriteName = "bomb_explosion";
			fx.img.depth = 32;
			return go;
		}

		// HeartParticleMgr copies its first child (in the scene): a heart sprite with HeartParticle.
		public static void FillHeart(GameObject go)
		{
			go.AddComponent<HeartParticle>();
			UISprite sprite = go.AddComponent<UISprite>();
			sprite.spriteName = "heart";
			sprite.depth = 35;
		}

		// ItemStarFx: a star whose TweenPosition end calls EndStar; TweenerPlayOneshot replays it
		// each time the pooled star is shown.
		static GameObject MakeStar()
		{
			GameObject go = Player.CreatePrefab("Star");
			UISprite sprite = go.AddComponent<UISprite>();
			sprite.spriteName = "item_star";
			sprite.depth = 8;
			TweenPosition position = go.AddComponent<TweenPosition>();
			position.duration = 0.6f;
			TweenAlpha alpha = go.AddComponent<TweenAlpha>();
			alpha.from = 1f;
			alpha.to = 0f;
			alpha.duration = 0.6f;
			go.AddComponent<TweenerPlayOneshot>();
			return go;
		}
	}
}
