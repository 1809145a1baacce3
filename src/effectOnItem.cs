/*
 * Fills one effect row in an item detail: the icon from the sprite cache, the localized name in
 * the effect blue, and the description and duration text for the given effect level.
 */
using UnityEngine;
using UnityEngine.UI;

public class effectOnItem : MonoBehaviour {
  public Image effectImage;
  public Text effectName;
  public Text effectDescription;
  public Text turnText;

  // Use this for initialization
  void Start () {

  }
  
  // Update is called once per frame
  void Update () {

  }
  
  public void loadForEffect(Effect effect, int effectLevel) {
    transform.localScale = new Vector3(1.0f,1.0f,1.0f);
    effectImage.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(effect.getSpriteName());
    effectName.color = ColorsUtil.blueColorForEffect;
    effectName.text = Strings.Get(effect.name);
    effectName.color = ColorsUtil.blueColorForEffect;
    effectDescription.text = effect.getDescriptionText(effectLevel,false);
    turnText.text = effect.getShortDurationText(effectLevel);
    turnText.color = ColorsUtil.darkOrangeText;
  }
}
