/*
 * A tile in the character picker. Load finds the team's warrior for characterIndex, toggles the
 * lock overlay and sets the face sprite. Select first unselects the scene's current tile, then
 * marks this one and pushes its name, skin panel and background into the skin scene. Unselect
 * reverses the borders and hides that background. Select only acts once myWarrior is set, which
 * Load always does.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CharacterFace : MonoBehaviour {
    public int characterIndex;
    public bool locked;
    public bool selected;

    public Image face;
    public GameObject lockChara;
    public GameObject unselectedBorder;
    public GameObject selectedBorder;

    public Warrior myWarrior;

    void Start() {
    }

    void Update() {

    }

    public void Load() {
        myWarrior = null;
        myWarrior = TeamService.GetWarriorOfClass(characterIndex);
        // True when the team has no warrior of this class; the lock overlay follows it.
        locked = myWarrior == null;
        lockChara.SetActive(locked);
        string spriteName;
        if (myWarrior != null) {
            // classeList is indexed by the warrior's classeId, not by characterIndex, and the face
            // uses the warrior's own skin.
            spriteName = GameModel.Instance.classeList.ElementAt(myWarrior.classeId).getFaceName(myWarrior.skin);

        } else {
            // Locked tiles show skin 0 of the class at characterIndex and get a new Warrior, so
            // Select still opens their skin panel.
            spriteName = GameModel.Instance.classeList.ElementAt(characterIndex).getFaceName(0);
            myWarrior = new Warrior(characterIndex, 1, 1);
        }
        if(spriteName != null) {
            face.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(spriteName);
        }
    }
    public void Select() {
        // Runs before the myWarrior check, so the current tile is cleared even if this one then
        // does nothing; characterFaceList must be ordered by character index.
        PlayerModel.Instance.skinScene.characterFaceList[PlayerModel.Instance.skinScene.selectedCharacter].Unselect();
        if(myWarrior != null) {
            selected = true;
            unselectedBorder.SetActive(false);
            selectedBorder.SetActive(true);
            PlayerModel.Instance.skinScene.selectedCharacter = characterIndex;
            PlayerModel.Instance.skinScene.currentCharSelected = characterIndex;
            PlayerModel.Instance.skinScene.characterName.text = Strings.Get("char_" + characterIndex);
            PlayerModel.Instance.skinScene.LoadSkinPanelForWarrior(myWarrior);
            PlayerModel.Instance.skinScene.characterBackgroundList[characterIndex].SetActive(true);
        }
    }

    public void Unselect() {
        selected = false;
        unselectedBorder.SetActive(true);
        selectedBorder.SetActive(false);
        PlayerModel.Instance.skinScene.characterBackgroundList[characterIndex].SetActive(false);
    }
}
