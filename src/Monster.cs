/*
 * Holds one pooled monster's LargeInt hit points, sprite and animator triggers. MonsterMgr calls
 * SetData, then sets MaxHP, then Appear, whose Reset copies MaxHP into hp; Hit lowers hp and flags
 * death, and Disable hides the object and hands it back through the die listener.
 */
using UnityEngine;

public class Monster : MonoBehaviour {
	private LargeInt maxHp = 0;
	private LargeInt hp;
	public LargeInt HP { get { return hp; } }
	public LargeInt MaxHP {
		get { return maxHp; }
		set { maxHp = value; }
	}

	private bool isDie;
	public bool IsDie { get { return isDie; } }

	private MonsterData data;
	public int ID { get { return data.Id; } }
	public bool IsBoss { get { return data.IsBoss; } }

	public Animator anim;

	public UISprite monSprite;

	void Awake() {
		restoreDepth = monSprite.depth;
	}

	public void Appear() {
		Reset();

		// Raised while on stage; RestoreDepth returns to the depth captured in Awake.
		monSprite.depth = 17;
		anim.SetTrigger("Appear");
	}

	public void Reset() {
		hp = MaxHP;
		isDie = false;
		
		monSprite.transform.localPosition = Vector3.zero;
		monSprite.transform.localScale = Vector3.one;
		monSprite.color = Color.white;

		transform.localPosition = Vector3.zero;

		gameObject.SetActive(true);

		anim.SetBool("IsDie", false);
	}

	public void Hit(LargeInt damage, bool isBigHit) {
		if (isDie)
			return;

		// Zero or negative damage plays no animation and changes nothing.
		if (damage <= 0)
			return;

		if(isBigHit) {
			anim.SetTrigger("BigHit");
		} else {
			anim.SetTrigger("Hit");
		}

		// Subtraction builds a new LargeInt, so the MaxHP object that hp started as keeps its
		// value.
		hp -= damage;
		isDie = (hp <= 0);
	}

	private void Die() {
		anim.SetBool("IsDie", true);
	}

	private int restoreDepth;
	public void RestoreDepth() {
		monSprite.depth = restoreDepth;
	}

	public void Catch() {
		anim.SetTrigger("Catch");
	}

	public void Bye() {
		anim.SetTrigger("Bye");
	}

	private EventListener dieEventListener;
	public void SetDieEventListener(EventListener dieEventListener) {
		this.dieEventListener = dieEventListener;
	}

	public void Disable() {
		transform.localScale = Vector3.one;
		monSprite.transform.localEulerAngles = Vector3.zero;
		gameObject.SetActive(false);

		// SetDieEventListener must have been called first; MonsterMgr does so when it creates the
		// monster.
		dieEventListener(gameObject);
	}
	
	public void SetData(MonsterData data) {
		this.data = data;
		monSprite.spriteName = data.ImgName;
		// Uses the MaxHP from before; PopMonster's later Appear resets hp to the new one.
		hp = maxHp;
		isDie = (hp <= 0);
		anim = transform.GetComponent<Animator>();
	}

	public float GetHPRatio() {
		// Fraction of HP left, e.g. 750 of 1000 gives 0.75, or -1 when maxHp is zero.
		return maxHp.GetRatio(hp);
	}
}
