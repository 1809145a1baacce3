/*
 * Shows the chosen recipe in one reused RecipeObject, made visible by loadRecipe and hidden by
 * hideRecipe.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectedRecipeContainer : MonoBehaviour, IDropHandler
{
    public RecipeObject loadedRecipeObject;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void loadRecipe(Recipe recipe)
    {
        loadedRecipeObject.recipe = recipe;
        loadedRecipeObject.gameObject.SetActive(true);
        // Calls refreshImage directly, which sets refreshed, so that object's Update skips refresh
        // and no craftability tint is applied.
        loadedRecipeObject.refreshImage();
    }

    public void hideRecipe()
    {
        loadedRecipeObject.gameObject.SetActive(false);
    }

    #region IDropHandler implementation
    public void OnDrop(PointerEventData eventData)
    {
    }
    #endregion

}
