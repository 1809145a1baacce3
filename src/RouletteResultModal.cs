/*
 * Result popup for the roulette. Each Show method deactivates the other result sections and
 * activates its own, so only one kind of result is visible at a time; ShowFight hides them all.
 * When a skin the player already owns is shown, ReSpin is stored as actionAfterHide and rolls the
 * same bet level again at no cost through RouletteMain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RouletteResultModal : InfoContainer
{
    public GameObject title;

    public Item item;
    
    public GameObject goldContainer;
    public Text goldText;

    public DropContainer dropContainer;

    public GameObject skinImage;

    public GameObject alreadyUnlockedText;

    public GameObject themeContainer;

    public bool refreshed;

    private int lastCharacterSkin;

	// Use this for initialization
	void Start ()
    {
        base.Start();
        // Adds 1 to the z scale, so a z of 0 becomes 1 while x and y stay as they are.
        this.transform.localScale = this.transform.localScale + Vector3.forward;

        title.GetComponent<Text>().text = Strings.Get("GAMBLING_RESULT");
        lastCharacterSkin = 0;
    }

    // Update is called once per frame
    void Update () {
        base.Update();
    }

    //Hide the possible objects for usage and display
    // GoldContainer
    // DropContainer
    // SKinContainer
    // ThemeContainer
    public void ShowFight()
    {
        this.dropContainer.gameObject.SetActive(false);
        this.goldContainer.SetActive(false);
        this.skinImage.SetActive(false);
        this.themeContainer.SetActive(false);
    }

    public void ShowGold(int value)
    {
        this.dropContainer.gameObject.SetActive(false);
        this.skinImage.SetActive(false);
        this.themeContainer.SetActive(false);
        goldText.text = string.Empty + value;
        this.goldContainer.SetActive(true);
    }

    public void ShowDrops(List<Drop> dropList)
    {
        this.goldContainer.SetActive(false);
        this.skinImage.SetActive(false);
        this.themeContainer.SetActive(false);

        this.LoadDrops(dropList);
        this.dropContainer.gameObject.SetActive(true);
    }

    public void LoadDrops(List<Drop> dropList)
    {
        this.dropContainer.loadDrops(dropList);
    }

    public void dismissModal()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowSkin(int character, bool alreadyUnlocked)
    {
        this.dropContainer.gameObject.SetActive(false);
        this.goldContainer.SetActive(false);
        this.themeContainer.SetActive(false);

        Image skinImage = this.skinImage.GetComponent<Image>();
        // Built from the character index, for example character 2 loads
        // sprites/fight/characters/char_2/skin_3/char_2_fight_1.
        string spritePath = "sprites/fight/characters/char_" + character + "/skin_3/char_" + character + "_fight_1";

        Debug.Log(spritePath);

        this.lastCharacterSkin = character;
        skinImage.sprite = Resources.Load<Sprite>(spritePath);

        this.skinImage.SetActive(true);

        // The already-unlocked text is shown only here and cleared again by ReSpin or by a
        // fresh-skin result.
        if (alreadyUnlocked)
        {
            this.actionAfterHide = ReSpin;

            this.alreadyUnlockedText.SetActive(true);
        } else
        {
            this.actionAfterHide = null;

            this.alreadyUnlockedText.SetActive(false);
        }
    }

    public void ShowTheme()
    {
        this.dropContainer.gameObject.SetActive(false);
        this.goldContainer.SetActive(false);
        this.skinImage.SetActive(false);

        // Showing the theme also marks the pirate theme unlocked on the player.
        PlayerModel.Instance.player.pirateThemeUnlocked = true;

        this.themeContainer.SetActive(true);
    }

    public void ReSpin()
    {
        Debug.Log("RESPIN");
        // Uses the static bet level saved by the last Bet and a price of 0, so the spin costs no
        // gold.
        PlayerModel.Instance.rouletteScene.Bet(0, RouletteMain.selectedBetLevel);
        this.actionAfterHide = null;

        this.alreadyUnlockedText.SetActive(false);
    }
}
