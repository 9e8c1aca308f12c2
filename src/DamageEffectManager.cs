/*
 * Shows pooled damage numbers and keeps a heart effect visible while damage keeps arriving. Each
 * ShowDamage pops a number, places it near the centre and restarts a timer set to the combo delay.
 * Finished numbers come back through the listener attached to each one when it is created.
 */
using UnityEngine;
using System.Collections;


public class DamageEffectManager : MonoBehaviour
{
    public GameObject damagePrefab;
    private ObjectPool<GAME.DamageEffect> objectPool;

    public GameObject heartEffect;
    public ComboChecker comboChecker;

    float showTime;

    public void Init(int spareSize = 10)
    {
        objectPool = new ObjectPool<GAME.DamageEffect>((short)spareSize, MakeDamageEffect, false);
    }

    /// <summary>
    /// 데미지 출력, 숫자는 타겟을 다양한 색깔로 표시
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="isCritical"></param>
    public void ShowDamage(LargeInt damage, bool isCritical)
    {
        GAME.DamageEffect damageEffect = objectPool.Pop();
        if (damageEffect == null) 
        {
            Debug.LogWarning("DamageEffect 수량이 부족합니다.");
            return;
        }

        // A random offset within a radius of 10 units keeps stacked numbers from landing exactly
        // on top of each other.
        damageEffect.transform.localPosition = Random.insideUnitCircle * 10;

        damageEffect.IsCritical = isCritical;
        damageEffect.Damage = damage;

        showTime = comboChecker.ComboDelay;
        heartEffect.SetActive(true);

        // Restarts by name so only one timer runs; each new hit resets the countdown to
        // ComboDelay.
        StopCoroutine("HeartEffectTimer");
        StartCoroutine("HeartEffectTimer");
    }

    public void EndHeartEffect()
    {
        showTime = 0;
    }

    IEnumerator HeartEffectTimer()
    {
        
        while(showTime > 0)
        {
            yield return new WaitForFixedUpdate();
            showTime -= Time.fixedDeltaTime;
        }

        // The heart is hidden only once the countdown drops below 0; EndHeartEffect sets exactly
        // 0, which ends the loop at its next check without passing this test.
        if(showTime < 0)
            heartEffect.SetActive(false);
    }

    GAME.DamageEffect MakeDamageEffect()
    {
        GameObject obj = Instantiate(damagePrefab, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        obj.SetActive(false);

        GAME.DamageEffect effect = obj.GetComponent<GAME.DamageEffect>();
        
        effect.SetEndEventListner(EndEffectLinstener);

        return effect;
    }

    void EndEffectLinstener(GAME.DamageEffect dmgEffect)
    {
        objectPool.Push(dmgEffect); //제거
    }
}
