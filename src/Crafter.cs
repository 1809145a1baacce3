/*
 * Data holder pairing a crafter's id and name with its recipes.
 */
using System.Collections.Generic;

public class Crafter
{
    public Crafter()
    {
    }

    public int id { get; set; }

    public string name { get; set; }

    public List<Recipe> recipeList { get; set; }

}
