/*
 * Selectable recipe tile: once after creation, or after refreshed is cleared, it loads the result
 * item's sprite and tints the tile by whether the recipe can be crafted. Any click or controller
 * confirmation hands the recipe to the craft screen held by the player model.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecipeObject : ButtonMenuSelectable
{
    public Item item { get; set; }
    public GameObject recipeImage;
    public GameObject container;

    public Recipe recipe;
    public ItemInScene itemInSceneType;

    public bool refreshed;

    public void Start()
    {
        base.Start();
        // Both scales are reset to 1 after the base setup.
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        recipeImage.transform.localScale = new Vector3(1, 1, 1);
    }

    public void Update()
    {
        if (refreshed)
        {
            return;
        }
        refresh();
    }

    public override void validateAction()
    {
        // Controller confirmation reuses the mouse-up path; with no right button released it ends
        // in selectForCrafting.
        OnMouseUp();
    }

    public void OnMouseDown()
    {

        if (Input.GetMouseButton(1))
        {
            OnRightClick();
            return;
        }

    }

    public void OnMouseUp()
    {
        // Right and left clicks both end in selectForCrafting.
        if (Input.GetMouseButtonUp(1))
        {
            OnRightClick();
            return;
        }

        selectForCrafting();

    }

    public void OnRightClick()
    {
        selectForCrafting();
    }


    public void selectForCrafting()
    {
        PlayerModel.Instance.craftMain.selectForCrafting(recipe);
    }

    public void refresh()
    {
        if (refreshed)
        {
            return;
        }

        // refreshImage sets refreshed to true, so Update stops calling refresh after this pass.
        refreshImage();

        if (recipe != null)
        {
            // Craftable recipes draw at full color; others are dimmed to 70% grey at 70% opacity.
            if (CraftService.canCraft(recipe))
            {
                container.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                recipeImage.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                container.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f, 0.7f);
                recipeImage.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f, 0.7f);
            }
        }
    }

    public void refreshImage()
    {
        refreshed = true;

        if (recipe != null)
        {
            item = GameModel.Instance.getItem(recipe.craftResult.itemId);
            recipeImage.GetComponent<Image>().sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(item.getSpriteName());
        }
    }

    public void applyAction()
    {
        switch (itemInSceneType)
        {
            case ItemInScene.CRAFT:
                PlayerModel.Instance.craftMain.craft();
                break;
            // Only CRAFT has an action; other types only log.
            default:
                Debug.Log("not managed");
                break;
        }
    }

}
