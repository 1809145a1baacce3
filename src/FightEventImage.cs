/*
 * Shows the fight event's icon and name, hiding itself for NONE; the sprite path uses the
 * lower-cased enum name, e.g. SAND_STORM loads sprites/fight/events/sand_storm.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon and name of the fight's event.
/// </summary>
public class FightEventImage : MonoBehaviour
{
    public Image eventImage;
    public Text eventText;

    public void LoadForEventType(FightEventType fightEventType)
    {
        gameObject.SetActive(fightEventType != FightEventType.NONE);
        eventImage.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/fight/events/" + fightEventType.ToString().ToLower());
        eventText.text = Strings.Get("FIGHT_EVENT_" + fightEventType);
        Debug.Log("fight event : " + fightEventType);
    }
}
