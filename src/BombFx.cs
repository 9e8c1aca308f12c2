/*
 * Draws a bomb blast: a line from the bomb to each affected block and, after a delay, an explosion
 * at every affected block. Init builds both pools and registers their static return callbacks, and
 * must run before Play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAME;

public class BombFx : MonoBehaviour
{
    // 오브젝트 풀 생성
    private ObjectPool<BombLineFX> linePool;
    private ObjectPool<BombExplosionFX> explosionPool;

    public GameObject linePrefab;
    public GameObject explosionPrefab;

    // Use this for initialization
    public void Init()
    {
        linePool = new ObjectPool<BombLineFX>(20, MakeBombLine);
        explosionPool = new ObjectPool<BombExplosionFX>(21, MakeBombExplosion);


        BombExplosionFX.SetOnLifeEndFunc(EndBombExplosion);
        BombLineFX.SetOnLifeEndFunc(EndBombLine);
    }
    // 공격 시작
    // item 폭탄 블럭
    public void Play(Block itemBlock, List<Block> blockList, float playTime)
    {
        Vector3 itemPos = itemBlock.transform.localPosition;
        // Each listed block gets an explosion, including the bomb's own block if it is in the
        // list; lines go only to the other blocks.
        foreach (Block block in blockList)
        {
            // 폭탄 폭발 효과 출력
            StartCoroutine(PlayExplosion(block.transform.localPosition, playTime));
            
            // 폭탄 밑에 블럭은 약선을 만들지 안음
            if(block == itemBlock)
                continue;

            BombLineFX line = linePool.Pop();
            line.Play(itemPos, block.transform.localPosition, playTime);
        }
    }
    // 폭탄 폭발 이펙트 출력
    IEnumerator PlayExplosion(Vector3 pos, float delay)
    {
        // The wait matches a line's total life (grow for playTime/2, then hold for playTime/2), so
        // explosions appear as the lines vanish; with 0.25 s both happen 0.25 s of scaled time
        // after Play.
        yield return new WaitForSeconds(delay);
        
        BombExplosionFX explosion = explosionPool.Pop();
        explosion.transform.localPosition = pos;
        explosion.gameObject.SetActive(true);


    }

    BombLineFX MakeBombLine()
    {
        GameObject obj = Instantiate(linePrefab) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(false);

        return obj.GetComponent<BombLineFX>();
    }

    private BombExplosionFX MakeBombExplosion()
    {
        GameObject obj = Instantiate(explosionPrefab) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(false);

        return obj.GetComponent<BombExplosionFX>();
    }

    /// <summary>
    /// BombExplosionFX has already disabled itself before calling this, so no deactivation is
    /// needed here.
    /// </summary>
    void EndBombExplosion(BombExplosionFX obj)
    {
        explosionPool.Push(obj);
    }

    void EndBombLine(BombLineFX obj)
    {
        linePool.Push(obj);
    }
}
