/*
 * The workshop scene registers itself in PlayerModel. It creates one RecipeObject prefab per
 * recipe of every crafter, in GameModel's order, and keeps them in recipeObjectList.
 * selectForCrafting remembers the recipe and loads it and its result item into the two detail
 * panels. craft hands the remembered recipe to CraftService; on success it opens the success modal
 * and marks every recipe view as not refreshed so they pick up the new inventory counts.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The workshop (CraftScene): one RecipeObject per recipe of each crafter; selecting one shows it
/// and its result, craft makes it when the resources are there.
/// </summary>
public class CraftMain : SceneWithBack
{
    public GameObject recipeListContainer;
    public SelectedRecipeContainer selectedRecipeContainer;
    public CraftItemDetail craftItemDetail;
    public CraftSuccessModal craftSuccessModal;
    public InfoContainer infoContainer;
    public Recipe selectedRecipe;
    public List<RecipeObject> recipeObjectList = new List<RecipeObject>();

    void Start()
    {
        PlayerModel.Instance.currentScene = "CraftScene";
        PlayerModel.Instance.craftMain = this;
        craftSuccessModal.gameObject.SetActive(false);
        selectedRecipeContainer.hideRecipe();
        // The selected-recipe view is tagged as a craft item before any recipe is loaded into it.
        selectedRecipeContainer.loadedRecipeObject.itemInSceneType = ItemInScene.CRAFT;
        foreach (Crafter crafter in GameModel.Instance.crafterList)
        {
            foreach (Recipe recipe in crafter.recipeList)
            {
                GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/craft/RecipeObject"));
                // Each recipe object is parented to the list container in creation order, which
                // sets the order of the list.
                go.transform.SetParent(recipeListContainer.transform);
                RecipeObject recipeObject = go.GetComponent<RecipeObject>();
                recipeObject.recipe = recipe;
                recipeObjectList.Add(recipeObject);
            }
        }
        Debug.Log(recipeObjectList.Count + " recipes shown");
    }

    public void selectForCrafting(Recipe recipe)
    {
        selectedRecipe = recipe;
        selectedRecipeContainer.loadRecipe(recipe);
        craftItemDetail.loadForItem(GameModel.Instance.getItem(recipe.craftResult.itemId), ItemInScene.CRAFT, null);
        Debug.Log("recipe " + recipe.id + " selected, can craft : " + CraftService.canCraft(recipe));
    }

    public void craft()
    {
        // Nothing happens until a recipe has been selected.
        if (selectedRecipe == null)
        {
            return;
        }
        Item item = CraftService.craft(selectedRecipe);
        // A null result means CraftService refused the recipe, and nothing was taken from the
        // inventory.
        if (item == null)
        {
            Debug.Log("craft refused : recipe " + selectedRecipe.id);
            infoContainer.showInfo(Strings.Get("NOT_ENOUGH_RESOURCES"));
            return;
        }
        Debug.Log("crafted " + item.name + " (recipe " + selectedRecipe.id + ")");
        // The modal receives the item and a cleared refreshed flag before it is shown.
        craftSuccessModal.craftItem = item;
        craftSuccessModal.refreshed = false;
        craftSuccessModal.gameObject.SetActive(true);
        foreach (RecipeObject recipeObject in recipeObjectList)
        {
            recipeObject.refreshed = false;
        }
        selectedRecipeContainer.loadedRecipeObject.refreshed = false;
    }
}
