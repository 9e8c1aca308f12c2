/*
 * Plays block-removal visuals on the board: a pooled burst for each removed block, plus one item
 * effect chosen by the item block's symbol. Heart shots and bomb effects are passed on to child
 * managers. Init must run first, because it registers the static finish callback, builds the three
 * pools and initialises the bomb and heart managers. Each effect is popped, placed at the block's
 * local position and activated, then comes back through a finish method that pushes it into its
 * pool.
 */
using UnityEngine;
using System.Collections.Generic;
using GAME;

/// <summary>
/// 블럭 제거 이펙트 매니져
/// 블럭 제거 이펙트,콤보 제거 이펙트,파워업 이펙트 주제
/// </summary>
public class BlockEffectMgr : MonoBehaviour {

    public GameObject removeFxPrefab;
    public GameObject easycomboFxPrefab;
    public PowerUpFx[] powerupFxObjs;
    public BombFx bombFXMgr;
    public HeartParticleMgr heartMgr;

    // 블럭 제거 이펙트 오브젝트 풀링
    ObjectPool<NormalRemoveFx> removePool;
    // 콤보 제거 이펙트 오브젝트 풀링
    ObjectPool<EasyComboFx> easycomboPool;
    // 파워업 이펙트 오브젝트 폴링
    ObjectPool<PowerUpFx> powerupPool;

    public float playTime = 0.4f;

    public void Init()
    {
        // Registered before the pool is built; every NormalRemoveFx shares this one static
        // callback, which returns it to removePool.
        NormalRemoveFx.SetLifeEndFunc(OnFinishNormalRemoveFx);

        removePool = new ObjectPool<NormalRemoveFx>(49, MakeRemoveFx);
        easycomboPool = new ObjectPool<EasyComboFx>(2, MakeEasycomboFx, false);

        // Power-up effects are not instantiated; this pool wraps the objects already assigned in
        // powerupFxObjs.
        powerupPool = new ObjectPool<PowerUpFx>(powerupFxObjs);

        bombFXMgr.Init();
        heartMgr.Init();
    }

    private NormalRemoveFx MakeRemoveFx()
    {
        GameObject fxObj = Instantiate(removeFxPrefab) as GameObject;
        fxObj.transform.parent = transform;
        fxObj.transform.localPosition = Vector3.zero;
        fxObj.transform.localScale = Vector3.one;
        fxObj.SetActive(false);

        return fxObj.GetComponent<NormalRemoveFx>();
    }

    private EasyComboFx MakeEasycomboFx()
    {
        GameObject fxObj = Instantiate( easycomboFxPrefab ) as GameObject;
        fxObj.transform.parent = transform;
        fxObj.transform.localScale = Vector3.one;
        fxObj.SetActive(false);

        return fxObj.GetComponent<EasyComboFx>();
    }

    public void RemoveEffect(List<Block> blockList, bool isFeverMode)
    {
        foreach (Block block in blockList)
            RemoveEffect(block, isFeverMode);
    }

    public void HeartShoot(Vector3 blockPosition, Vector3 monPosition)
    {
        heartMgr.Shoot(blockPosition, monPosition);

    }

    /// <summary>
    /// Fever mode enlarges the burst to scale 1.5 instead of 1, set on every pop so a reused object
    /// does not keep an older size.
    /// </summary>
    private void RemoveEffect(Block block, bool isFeverMode)
    {
        NormalRemoveFx rmFX = removePool.Pop();
        rmFX.transform.localPosition = block.transform.localPosition;
        float addScale = isFeverMode ? 1.5f : 1f;
        rmFX.transform.localScale = Vector3.one * addScale;
        rmFX.gameObject.SetActive(true);
    }

    public void ItemEffect(Block itemBlock,List<Block> blockList, bool isFeverMode)
    {
        // Symbols other than these three produce no item effect; blockList is used only by the
        // bomb.
        switch (itemBlock.Symbol)
        {
            case SYMBOL.EasyCombo:
                EasyComboRemoveEffect(itemBlock);
                break;
            case SYMBOL.PowerUp:
                PowerUpRemoveEffect(itemBlock);
                break;
            case SYMBOL.Bomb:
                BombRemoveEffect(itemBlock, blockList);
                break;
        }
    }

    // 콤보제거 이펙트
    private void EasyComboRemoveEffect(Block block)
    {
        EasyComboFx fx = easycomboPool.Pop();
        fx.transform.localPosition = block.transform.localPosition;
        fx.gameObject.SetActive(true);
    }
    // 파워업 제거 이펙트
    private void PowerUpRemoveEffect(Block block)
    {
        PowerUpFx fx = powerupPool.Pop();
        fx.transform.localPosition = block.transform.localPosition;
        fx.gameObject.SetActive(true);
    }

    // 폭탄 제거 이펙트
    private void BombRemoveEffect(Block bomb, List<Block> blockList)
    {
        // Uses a fixed 0.25 s rather than the playTime field.
        bombFXMgr.Play(bomb, blockList, 0.25f);
    }

    /// <summary>
    /// Normal bursts are deactivated here; easy-combo effects deactivate themselves before calling
    /// back.
    /// </summary>
    private void OnFinishNormalRemoveFx(NormalRemoveFx rmFX)
    {
        rmFX.gameObject.SetActive(false);
        removePool.Push(rmFX);
    }

    //제거 이펙트 사용 끝
    public void OnFinishedEasyComboFx(EasyComboFx ecFX)
    {
        // Reached by name: EasyComboFx sends this message to its parent, and MakeEasycomboFx sets
        // that parent to this manager's transform.
        easycomboPool.Push(ecFX);
    }

    public void OnFinishedPowerUpFx(PowerUpFx puFX)
    {
        powerupPool.Push(puFX);
    }
}
