/*
 * Write-only properties fill one animal slot of the result window: they toggle the new and max
 * icons, format the count, and look up the sprite name by animal id.
 */
using UnityEngine;

public class ResultWindowAnimal : MonoBehaviour 
{
    public UILabel label;
    public UISprite animalSprite;

    public UISprite newIcon;
    public UISprite maxIcon;

    public bool IsNew
    {
        set
        {
            newIcon.gameObject.SetActive(value);
        }
    }

    public bool IsMax
    {
        set
        {
            maxIcon.gameObject.SetActive(value);
        }
    }

    public int Count
    {
        set
        {
            // Groups thousands, so 1234 shows as 1,234 in a comma-grouping culture, while 0
            // becomes an empty string.
            label.text = value.ToString("#,###");
        }
    }

    public int AnimalID
    {
        set
        {
            animalSprite.spriteName = GameData.monsterInfo.GetMonsterData(value).ImgName;
        }
    }
}
