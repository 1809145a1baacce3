/*
 * Holds the game's static data, each list read from one JSON text asset and mapped by LitJson. The
 * first use of Instance creates the model and runs Initialize, which reads classes, skills,
 * talents, items and effects and builds the item and talent id lookups. Initialize then runs
 * FullLoad unless lightLoading is set. FullLoad reads spells, monsters, groups, quests, recipes
 * and crafters, and gives each crafter its recipes. Until its loader has run, a list keeps its
 * empty initial value.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The game data, read from Resources/data/&lt;name&gt;.json. Initialize loads what the start needs
/// (the rest too unless lightLoading), FullLoad the rest; both load once.
/// </summary>
public class GameModel
{
    /// <summary>
    /// Read only inside Initialize, so it must be set before the first use of Instance to hold back
    /// the second half of the data.
    /// </summary>
    public static bool lightLoading = false;

    static GameModel instance;

    public List<Classe> classeList = new List<Classe>();
    public List<Skill> skillList = new List<Skill>();
    public List<Talent> talentList = new List<Talent>();
    public List<Item> itemList = new List<Item>();
    public List<Effect> effectList = new List<Effect>();
    public List<Spell> spellList = new List<Spell>();
    public List<Monster> monsterList = new List<Monster>();
    public List<Group> groupList = new List<Group>();
    public List<Quest> questList = new List<Quest>();
    public List<Crafter> crafterList = new List<Crafter>();
    public List<Recipe> recipeList = new List<Recipe>();

    /// <summary>
    /// Filled from the lists in Initialize. An id found twice keeps the entry that comes later in
    /// the JSON, since the indexer overwrites.
    /// </summary>
    Dictionary<int, Item> itemById = new Dictionary<int, Item>();
    Dictionary<int, Talent> talentById = new Dictionary<int, Talent>();
    bool initialized;
    bool fullLoaded;

    public static GameModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameModel();
                instance.Initialize();
            }
            return instance;
        }
    }

    public void Initialize()
    {
        if (initialized)
        {
            return;
        }
        // Set before anything loads, so a call made while loading returns at once instead of
        // loading twice.
        initialized = true;
        classeList = LoadList<Classe>("classes");
        skillList = LoadList<Skill>("skills");
        talentList = LoadList<Talent>("talents");
        itemList = LoadList<Item>("items");
        effectList = LoadList<Effect>("effects");
        foreach (Item item in itemList)
        {
            itemById[item.item_id] = item;
        }
        foreach (Talent talent in talentList)
        {
            talentById[talent.id] = talent;
        }
        if (!lightLoading)
        {
            FullLoad();
        }
    }

    public void FullLoad()
    {
        if (fullLoaded)
        {
            return;
        }
        fullLoaded = true;
        spellList = LoadList<Spell>("spells");
        monsterList = LoadList<Monster>("monsters");
        groupList = LoadList<Group>("groups");
        questList = LoadList<Quest>("quests");
        recipeList = LoadList<Recipe>("recipes");
        crafterList = LoadList<Crafter>("crafters");
        // Recipes are read just above, which this step needs. Each crafter gets a new list of the
        // recipes whose crafterId equals its id; a recipe matching no crafter is in no list.
        foreach (Crafter crafter in crafterList)
        {
            crafter.recipeList = recipeList.FindAll(r => r.crafterId == crafter.id);
        }
        Debug.Log("game model loaded");
    }

    static List<T> LoadList<T>(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>("data/" + name);
        // A missing asset is logged and gives an empty list, so the game keeps running without
        // that data.
        if (asset == null)
        {
            Debug.LogError("missing game data : data/" + name);
            return new List<T>();
        }
        return JsonMapper.ToObject<List<T>>(asset.text);
    }

    public IEnumerable<Item> getAllItems()
    {
        return itemList;
    }

    // the item with that id, null for 0 or an unknown id
    public Item getItem(int itemId)
    {
        Item item;
        return itemById.TryGetValue(itemId, out item) ? item : null;
    }

    public Talent getTalentWithId(int talentId)
    {
        Talent talent;
        return talentById.TryGetValue(talentId, out talent) ? talent : null;
    }

    // the monster with that id, null for an unknown id
    public Monster getMonster(int monsterId)
    {
        // Scans monsterList in order and returns the first match. The list is empty until FullLoad
        // has run, so every id gives null before that.
        return monsterList.Find(m => m.monsterId == monsterId);
    }

    public IEnumerable<Quest> GetQuestList()
    {
        return questList;
    }
}
