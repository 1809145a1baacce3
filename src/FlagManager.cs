/*
 * Builds and drives the campaign's quest flags. loadFlags walks the game's quest list alongside
 * pre-placed children of questPrefabList and pathPrefabList: it hides locked quests, animates
 * newly reached flags and paths once, and selects the current quest's flag, which also fills
 * CampaignMain's detail window. Visible flags are kept in flagObjectList in quest order and in the
 * flags dictionary by quest number. Each frame, gamepad directions move the selection to the
 * nearest flag in that direction, and a two-finger pinch scales the worldmap between fixed limits.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class FlagManager : MonoBehaviour
{
    public FlagObject flagPrefab;
    public GameObject worldmap;
    public GameObject shopButton;
    public GameObject workshopButton;
    public GameObject questPrefabList;
    public GameObject pathPrefabList;
    public CampaignButtonsForGamePad campaignButtonsForGamePad;

    /// <summary>
    /// Holds only the flags that passed the access check, in quest-list order. Gamepad selection
    /// and showNext/showPrevious use positions in this list.
    /// </summary>
    List<FlagObject> flagObjectList = new List<FlagObject>();
    /// <summary>
    /// Scale limits for the worldmap, and the step used by the parameterless zoom buttons.
    /// </summary>
    private float zoomMax = 0.8f;
    private float zoomMin = 0.3f;
    private float scrollSpeed = 0.1f;


    /// <summary>
    /// Current uniform scale of the worldmap. It is applied in Awake and after every zoom change.
    /// </summary>
    public float currentZoom = 0.5f;
    public int currentSelectedFlagIndex = 0;
    /// <summary>
    /// Visible flags keyed by quest number. The dictionary is created in loadFlags, so unselectAll
    /// needs loadFlags to have run first.
    /// </summary>
    private Dictionary<int, FlagObject> flags;

    // Use this for initialization
    void Awake()
    {
        this.worldmap.GetComponent<RectTransform>().localScale = new Vector3(currentZoom, currentZoom, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        if (RaycastDetector.isAnyPopupWithFocusOpened())
        {
            return;
        }

        if (DevUtils.hasAGamePad())
        {
            handleMoveWithGeometry();
        }

        // Pinch zoom compares the finger distance this frame with the distance last frame.
        // Example: the fingers move apart from 200 to 250, so deltaMagnitudeDiff is -50, speed is
        // -0.01 (or -0.05 on Android with the x5 multiplier) and zoomMore(0.01) is applied. A
        // difference of zero calls zoomLess(0), which changes nothing.
        if (Input.touchCount == 2)
        { 
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude; 
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            Debug.Log("deltaMagnitudeDiff = " + deltaMagnitudeDiff);
            float androidMultiplier = 1;
            if (DevUtils.isAndroid())
            {
                androidMultiplier = 5;
            }
            float speed = ((deltaMagnitudeDiff / 5000) * androidMultiplier);
            if (deltaMagnitudeDiff < 0)
            {
                zoomMore(Math.Abs(speed));
            }
            else
            {
                zoomLess(Math.Abs(speed));
            }
            Debug.Log("speed = "+ speed +"current zoom : " + currentZoom);
        }
    }

    /// <summary>
    /// Moves the gamepad selection from the selected flag to the nearest flag in the pressed
    /// direction. If several directions are pressed in the same frame, the last one checked wins:
    /// Right over Left over Down over Up.
    /// </summary>
    public void handleMoveWithGeometry()
    {
        FlagObject currentSelectedFlag = GetCurrentSelectedFlagObject();
        FlagObject newFlagSelected = null;
        if (currentSelectedFlag == null)
        {
            return;
        }
        Vector2 currentPosition = currentSelectedFlag.transform.GetComponent<RectTransform>().localPosition;

        // The arguments give the sign that selectedPos minus the candidate's position must have.
        // Up passes y = -1, so only flags with a larger local y qualify.
        if (PlayerBindings.Instance.bindings.move.Up.WasPressed)
        {
            newFlagSelected = GetNearestFlag(0, -1, currentPosition);
        }
        if (PlayerBindings.Instance.bindings.move.Down.WasPressed)
        {
            newFlagSelected = GetNearestFlag(0, 1, currentPosition);
        }
        if (PlayerBindings.Instance.bindings.move.Left.WasPressed)
        {
            newFlagSelected = GetNearestFlag(1, 0, currentPosition);
        }
        if (PlayerBindings.Instance.bindings.move.Right.WasPressed)
        {
            newFlagSelected = GetNearestFlag(-1, 0, currentPosition);
        }

        // After the selected flags are swapped, the loop finds the new flag's index, opens it
        // through OnMouseDown and resets the gamepad button cursor to its first entry.
        if (newFlagSelected != null)
        {
            currentSelectedFlag.selected = false;
            newFlagSelected.selected = true;
            int i = 0;
            foreach (FlagObject flagObject in flagObjectList)
            {
                if (flagObject.selected)
                {
                    this.currentSelectedFlagIndex = i;
                    flagObjectList.ElementAt(i).OnMouseDown();
                    this.campaignButtonsForGamePad.selectedIndex = 0;
                    this.campaignButtonsForGamePad.refreshSelection();
                }
                i++;
            }
            Debug.Log("new currentSelectedFlagIndex = " + this.currentSelectedFlagIndex);
        }
    }

    /// <summary>
    /// Scores each unselected candidate on the required side by Manhattan distance, with the
    /// off-axis part tripled so flags in line with the direction beat nearer diagonal ones.
    /// Candidates exactly level on the movement axis are skipped. Example: from (0,0) with x = -1,
    /// a flag at (100,20) scores 100+60 = 160 and one at (60,50) scores 60+150 = 210, so the first
    /// is chosen. Returns null when no flag qualifies.
    /// </summary>
    public FlagObject GetNearestFlag(int x, int y, Vector2 selectedPos)
    {
        // This is only a starting bound: a candidate scoring 99999 or more is never chosen.
        float minDistance = 99999;
        FlagObject theNearest = null;
        foreach (FlagObject flagObject in flagObjectList)
        {
            if (flagObject.selected)
            {
                continue;
            }
            float equationX = selectedPos.x - flagObject.transform.GetComponent<RectTransform>().localPosition.x;
            if (!haveSameSign(equationX, x) && x != 0)
            {
                continue;
            }

            float equationY = selectedPos.y - flagObject.transform.GetComponent<RectTransform>().localPosition.y;
            if (!haveSameSign(equationY, y) && y != 0)
            {
                continue;
            }
    
            if (x != 0)
            {
                if (equationX == 0)
                {
                    continue;
                }
                equationY = equationY * 3;
            }
            if (y != 0)
            {
                if (equationY == 0)
                {
                    continue;
                }
                equationX = equationX *3;
            }
            float distance = Mathf.Abs(equationX) + Mathf.Abs(equationY);
         
            if (distance < minDistance )
            {
                theNearest = flagObject;
                minDistance = distance;
            }
        }
        return theNearest;
    }

    /// <summary>
    /// Returns the first flag marked selected, in list order, or null if none is;
    /// handleMoveWithGeometry then does nothing.
    /// </summary>
    public FlagObject GetCurrentSelectedFlagObject()
    {
        foreach (FlagObject flagObject in flagObjectList)
        {
            if (flagObject.selected)
            {
                return flagObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Zero counts as matching either sign, which is why GetNearestFlag separately rejects a zero
    /// offset on the movement axis.
    /// </summary>
    bool haveSameSign(float num1, float num2)
    {
        if (num1 > 0 && num2 < 0) return false;
        if (num1 < 0 && num2 > 0) return false;

        return true;
    }
    /// <summary>
    /// Takes the position questSelected + 1, wraps to 0 past the end of flagObjectList, opens that
    /// flag and resets the gamepad button cursor.
    /// </summary>
    public void showNext()
    {
        int newSelectedIndex = PlayerModel.Instance.campaignMain.questSelected + 1;
        if (newSelectedIndex >= this.flagObjectList.Count)
        {
            newSelectedIndex = 0;
        }

        this.flagObjectList.ElementAt(newSelectedIndex).OnMouseDown();
        this.campaignButtonsForGamePad.selectedIndex = 0;
        this.campaignButtonsForGamePad.refreshSelection();
    }

    public void showPrevious()
    {
        
        int newSelectedIndex = PlayerModel.Instance.campaignMain.questSelected - 1;
        // When the selected quest is 69, the step goes to the position equal to the current quest
        // id instead of 68.
        if(newSelectedIndex+1 == 69)//69 = epilogue
        {
            newSelectedIndex = PlayerService.getCurrentQuestId();
        }
        // Stepping below position 0 wraps to the last flag.
        if (newSelectedIndex < 0)
        {
            newSelectedIndex = this.flagObjectList.Count - 1;
        }


        this.flagObjectList.ElementAt(newSelectedIndex).OnMouseDown();
        this.campaignButtonsForGamePad.selectedIndex = 0;
        this.campaignButtonsForGamePad.refreshSelection();
    }

    public void zoomLess()
    {
        zoomLess(this.scrollSpeed);
    }

    /// <summary>
    /// Subtracts speed and clamps at zoomMin. Example: 0.5 with the default 0.1 gives 0.4; starting
    /// from 0.35, it stops at 0.3.
    /// </summary>
    public void zoomLess(float speed)
    {
        currentZoom = currentZoom - speed;
        if( currentZoom < zoomMin)
        {
            currentZoom = zoomMin;
        }
     

        this.worldmap.GetComponent<RectTransform>().localScale = new Vector3(currentZoom, currentZoom, 1);
    }

    public void zoomMore()
    {
        zoomMore(this.scrollSpeed);
    }

    /// <summary>
    /// Adds speed and clamps at zoomMax, 0.8.
    /// </summary>
    public void zoomMore(float speed)
    {
        currentZoom = currentZoom + speed;
        if (currentZoom > zoomMax)
        {
            currentZoom = zoomMax;
        }
        this.worldmap.GetComponent<RectTransform>().localScale = new Vector3(currentZoom, currentZoom, 1);
    }


    /// <summary>
    /// Quest i in the game's list uses child i of questPrefabList as its flag and child i - 1 of
    /// pathPrefabList as the path leading to it, so the first quest has no path. If the flag
    /// children run out, the method returns at once and skips the shop, workshop and gamepad
    /// refresh steps at the end.
    /// </summary>
    public void loadFlags()
    {
        flags = new Dictionary<int, FlagObject>();
        int questCount = -1;
        foreach (Quest q in GameModel.Instance.GetQuestList())
        {
            questCount++;

            int pathIndex = questCount - 1;

            if (questPrefabList.transform.childCount <= questCount)
            {
                Debug.Log("dungeon icon for quest " + questCount + " not found in questPrefabList");
                return;
            }

            FlagObject fo = questPrefabList.transform.GetChild(questCount).GetComponent<FlagObject>();
            PathBetweenFlag pbf = null;
            if (pathIndex != -1)
            {
                if (pathPrefabList.transform.childCount > pathIndex)
                {
                    pbf = pathPrefabList.transform.GetChild(pathIndex).GetComponent<PathBetweenFlag>();
                    // Every path starts as not done on each load; the branches below mark it as
                    // shown.
                    pbf.done = false;
                }
            }
            // A quest whose previous quest is optional plays its 'coming' trigger when the current
            // quest id is one below its number. Its path animates only the first time, tracked by
            // animationForSecondaryFlagHasBeenPlayed, and is shown as done afterwards.
            if (q.previousQuestIsOptional && PlayerService.getCurrentQuestId() == q.number -1)
            {
                fo.GetComponent<Animator>().SetTrigger("coming");
                if (!PlayerModel.Instance.player.animationForSecondaryFlagHasBeenPlayed)
                {
                    PlayerModel.Instance.player.animationForSecondaryFlagHasBeenPlayed = true;
                    pbf.showPathWithAnimation();
                }
                else
                {
                    pbf.showPathDone();
                }
            }
            // Inaccessible quests are hidden and left out of both collections. An infinite-dungeon
            // quest is the exception: the empty branch lets it fall through and stay visible when
            // that mode is enabled and the current quest id is past the first theme's quest count.
            if (!PlayerService.canAccessQuest(q))
            {
                if (q.isInfiniteDungeon)
                {
                    if (DevUtils.isInfiniteDungeonEnabled && PlayerService.getCurrentQuestId() > DRUtils.getNumberOfQuestPerTheme(1))
                    {

                    }
                    else
                    {
                        fo.gameObject.SetActive(false);
                        continue;
                    }
                }
                else
                {
                    fo.gameObject.SetActive(false);
                    continue;
                }
            }

            fo.gameObject.SetActive(true);
            fo.SetQuest(q);
            fo.loadForQuestFinished(PlayerService.getQuestFinishedInformation(q.number));
            flags.Add(q.number, fo);
            flagObjectList.Add(fo);
            // The current quest's flag plays its 'coming' trigger and its path animates once,
            // tracked by animationForFlagHasBeenPlayed. Every other visible quest just shows its
            // path as done.
            if (q.number == PlayerService.getCurrentQuestId() && !q.previousQuestIsOptional)
            {
                if (!PlayerModel.Instance.player.animationForFlagHasBeenPlayed)
                {
                    PlayerModel.Instance.player.animationForFlagHasBeenPlayed = true;
                    fo.GetComponent<Animator>().SetTrigger("coming");
                    if (pbf != null) pbf.showPathWithAnimation();
                }
                else if(pbf != null)
                {
                    pbf.showPathDone();
                }
            }
            else if (pbf != null)
            {
                pbf.showPathDone();
            }

            // The current quest's flag becomes the selected one, where gamepad navigation starts,
            // and its details load into CampaignMain when that is registered.
            if (PlayerService.getCurrentQuestId() == q.number)
            {           
                fo.selected = true;         
                if (PlayerModel.Instance.campaignMain != null)
                {
                    PlayerModel.Instance.campaignMain.loadQuestInfo(q);
                }
            }
        }
        if (MenuService.canAccessShop())
        {
            shopButton.SetActive(true);
        }
        if (MenuService.canAccessWorkshop())
        {
            workshopButton.SetActive(true);
        }

        if(DevUtils.hasAGamePad())
        {
            this.campaignButtonsForGamePad.refreshSelection();
        }
    }

    public void unselectAll()
    {
        foreach (KeyValuePair<int, FlagObject> kvp in flags)
        {
            kvp.Value.selected = false;
        }
    }

    /// <summary>
    /// Chooses the worldmap sprite from Resources according to the language.
    /// </summary>
    public void customMapForChinese()
    {
        if(DevUtils.isInChinese())
        {
            this.worldmap.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("sprites/campaign/worldmap_CN");
        }
        else
        {
            this.worldmap.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("sprites/campaign/worldmap");
        }
    }
}
