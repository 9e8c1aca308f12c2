/*
 * Plays the animal-catch sequence: a pooled penguin runs in, grabs the monster picked by
 * MonsterMgr and carries it off screen, while the caption plays and the panel widget fades in and
 * out. Play starts one coroutine per call, so runs can overlap. playCount marks the newest run and
 * activeCount counts live runs, which decides when the widget fades out and when the object is
 * deactivated. Init must be called first to supply the finish callback and build the penguin pool.
 */
using UnityEngine;
using System.Collections;

public class CatchFXMgr : MonoBehaviour
{
    public float penguinStartX = 470;
    public float speed = 2000;

    public GameObject penguinPrefab;
    public GameObject lineFxObj;
    public GameObject catchEmoticon;
    public GameObject dustObj;

    public MonsterMgr monMgr;
    public CatchTxtFX txtFx;
    public UIWidget widget;

    GAME.EventFunction onFinishFunc;

    ObjectPool<Penguin> penguinPool;

    int playCount;
    int activeCount;

    bool isActive;

    float playSpeed = 1;


    public void Init( GAME.EventFunction onFinishFunc)
    {
        this.onFinishFunc = onFinishFunc;
        
        penguinPool = new ObjectPool<Penguin>(2, MakePenguin);

	}

    public void Play()
    {
        widget.color = GAME.Block.blank_color;

        
        gameObject.SetActive(true);
        // Offsets slow motion: the motion below uses scaled deltaTime, so multiplying speeds by 1
        // / timeScale keeps the real-time speed unchanged; at timeScale 0.75, playSpeed is about
        // 1.33.
        playSpeed = 1f / Time.timeScale;

        AudioManager.Instance.Play(SoundList.Instance.FX_ANIMAL_GET);

        StartCoroutine(PlayCatchAnimation());
    }    


    Penguin MakePenguin()
    {
        Penguin penguin = (Instantiate(penguinPrefab) as GameObject).GetComponent<Penguin>();


        penguin.transform.parent = transform;
        penguin.transform.localScale = Vector3.one;

        penguin.gameObject.SetActive(false);

        return penguin;
    }

    IEnumerator PlayCatchAnimation()
    {
        int myID = ++playCount;
        ++activeCount;

        Vector3 startPosition = Vector3.right * penguinStartX;
        Vector3 catchPosition = new Vector3(-111, 0, 0);
        // First leg runs from x 470 to -111, 581 units, taking 581 / 2000 ≈ 0.29 s at playSpeed 1;
        // the caption is timed to this leg.
        Vector3 moveVec = (catchPosition - startPosition).normalized * speed * playSpeed;

        Penguin currentPenguin = penguinPool.Pop();

        float distance = Vector3.Distance(startPosition, catchPosition);        
        float catchTime = distance / (speed * playSpeed);
        float time = 0;



        txtFx.Play(catchTime);
        currentPenguin.DustOn(false);
        currentPenguin.transform.localPosition = startPosition;
        currentPenguin.gameObject.SetActive(true);
        currentPenguin.NormalArm();
        catchEmoticon.SetActive(false);
        WindLine.speed = 2000 * playSpeed;
        float alphaTime = 0.5f / playSpeed;
        float alphaSpeed = 1f / alphaTime;
        // A run that finds no catch already showing fades the widget in from 0; at playSpeed 1
        // this takes 0.5 s at 2 alpha per second.
        if (playCount == myID)
        {
            if (!isActive)
            {
                widget.alpha = 0f;
                while (time < alphaTime)
                {
                    yield return null;
                    widget.alpha += alphaSpeed * Time.deltaTime;
                    time += Time.deltaTime;
                }
            }
            isActive = true;
            widget.alpha = 1;
        }
        else
        {
            yield return new WaitForSeconds(alphaTime);
        }
        Monster mon = monMgr.GetCatchMonster();
        mon.RestoreDepth();
        
        currentPenguin.Run(true);
        time = 0;
        while (time < catchTime)
        {
            currentPenguin.transform.localPosition += Time.deltaTime * moveVec;
            yield return null;
            time += Time.deltaTime;
        }

        currentPenguin.transform.localPosition = catchPosition;

        WindLine.speed = 1500 * playSpeed;


        Vector3 targetPosition = new Vector3(-196, 0, 0);
        startPosition = catchPosition;
        // Second leg runs at half speed for 85 units to x -196, with the time doubled to match: 85
        // / 2000 * 2 = 0.085 s.
        moveVec = (targetPosition - startPosition).normalized * speed * 0.5f * playSpeed;

        distance = Vector3.Distance(startPosition, targetPosition);
        catchTime = (distance / (speed * playSpeed)) * 2;
        time = 0;

        mon.Catch();
        catchEmoticon.SetActive(true);

        while (time < catchTime)
        {
            currentPenguin.transform.localPosition += Time.deltaTime * moveVec;
            yield return null;
            time += Time.deltaTime;
        }

        currentPenguin.transform.localPosition = targetPosition;
        currentPenguin.CatchArm();

        // Parenting the monster to the penguin makes it ride along on the exit leg; it is
        // re-parented to MonsterMgr once that leg ends.
        mon.transform.parent = currentPenguin.transform;

        mon.Bye();

        WindLine.speed = 3000 * playSpeed;
        catchEmoticon.SetActive(false);


        targetPosition = new Vector3(-860, 0, 0);
        startPosition = currentPenguin.transform.localPosition;
        // Exit leg runs at double speed, 664 units to x -860 in 0.166 s, with alpha falling at 1 /
        // 0.166 per second so the widget reaches 0 as the penguin leaves.
        moveVec = (targetPosition - startPosition).normalized * speed * 2 * playSpeed;


        distance = Vector3.Distance(startPosition, targetPosition);
        catchTime = (distance / (speed * 2 * playSpeed));
        currentPenguin.DustOn(true);
        alphaSpeed = 1f / catchTime;

        
        time = 0;

        while (time < catchTime)
        {
            currentPenguin.transform.localPosition += Time.deltaTime * moveVec;

            // The widget fades only while this is the sole live run, so an overlapping catch keeps
            // it visible.
            if(activeCount == 1)
                widget.alpha -= alphaSpeed * Time.deltaTime;

            yield return null;
            time += Time.deltaTime;
        }

        if(myID == playCount)
        {
            widget.alpha = 0;
            isActive = false;
        }

        currentPenguin.transform.localPosition = targetPosition;
        currentPenguin.DustOn(false);



        mon.transform.parent = monMgr.transform;
        mon.Disable();

        monMgr.ChatchEnd();

        currentPenguin.gameObject.SetActive(false);
        penguinPool.Push(currentPenguin);


        onFinishFunc();

        // The shared object is hidden only after the last overlapping run has finished.
        --activeCount;
        if (activeCount == 0)
        {
            gameObject.SetActive(false);
        }
        
    }
}
