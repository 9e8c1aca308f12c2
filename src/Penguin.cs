/*
 * Toggles penguin sprite parts: legs for running, dust, and arm depth 19 or 21, which draws the
 * arm behind or in front of anything at depth 20.
 */
using UnityEngine;

public class Penguin : MonoBehaviour
{
    public GameObject armObj;
    public UISprite armSprite;
    public UISprite legSprite;
    public GameObject dustObj;

    public void Run(bool isRun = true)
    {
        legSprite.gameObject.SetActive(isRun );
    }

    public void NormalArm()
    {
        armSprite.depth = 19;
    }

    public void CatchArm()
    {
        armSprite.depth = 21;
    }

    public void DustOn(bool isOn)
    {
        dustObj.SetActive(isOn);
    }
}
