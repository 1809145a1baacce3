/*
 * One selectable floor row in the endless dungeon list. loadFloor picks its theme art and lock
 * state from its floor number and the best floor reached. validateAction or the enter button
 * launches that floor through the InfiniteDungeonMain stored on PlayerModel. With a gamepad, an
 * unlocked row shows its enter button only while selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniteDungeonFloorLevel : ButtonMenuSelectable {
    public Image floorImage;
    public Text floorText;
    public GameObject lockContainer;

    public Image closedDoor;
    public Image openedDoor;

    public Button enterButton;

    /// <summary>
    /// InfiniteDungeonMain sets this before calling loadFloor, which reads it to build the sprite
    /// paths.
    /// </summary>
    public int theme = 1;
    int floor = 1;

    private void Start() {
        base.Start();
    }

    private void Update() {
    }

    private void LateUpdate() {
        base.LateUpdate();

        if (!isLocked && DevUtils.hasAGamePad() && enterButton != null) {
            enterButton.gameObject.SetActive(isSelected);
        }
    }

    public void loadFloor(int floor, int indexAchieved) {
        this.floor = floor;

        // Cycles the floor images 1 to 5 within a theme: floor 7 uses Floor2, and floor 10 uses
        // Floor5.
        int currentFloorInInfiniteTheme = floor % 5;
        if (currentFloorInInfiniteTheme == 0) {
            currentFloorInInfiniteTheme = 5;
        }

        floorImage.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + this.theme + "/Floor" + (currentFloorInInfiniteTheme));
        closedDoor.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + this.theme + "/door_closed");
        openedDoor.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + this.theme + "/door_open");

        if (floorText != null) {
            floorText.text = Strings.Get("FLOOR") + " " + floor;
        }

        // A floor unlocks when it is at most 11 above indexAchieved. With 3 reached, floor 14 is
        // open (3 < 3 is false) and floor 15 is locked (3 < 4).
        if (indexAchieved < floor - 11 && floor != 0) {
            this.lockFloor();
        }
        else {
            this.unlockFloor();
        }
    }

    public void lockFloor() {
        this.isLocked = true;
        lockContainer.SetActive(true);
        closedDoor.gameObject.SetActive(true);
        openedDoor.gameObject.SetActive(false);

        if (enterButton != null) {
            enterButton.gameObject.SetActive(false);
        }
    }

    public void unlockFloor() {
        this.isLocked = false;
        lockContainer.SetActive(false);
        closedDoor.gameObject.SetActive(false);
        openedDoor.gameObject.SetActive(true);

        if (enterButton != null) {
            enterButton.gameObject.SetActive(true);
        }
    }

    public override void validateAction() {
        this.loadLevel();
    }

    public void loadLevel() {
        // Requires PlayerModel.Instance.infiniteDungeonMain, which InfiniteDungeonMain.Start sets.
        PlayerModel.Instance.infiniteDungeonMain.launchLevel(this.floor);
    }
}
