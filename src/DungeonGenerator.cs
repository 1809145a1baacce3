using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a random dungeon within a ManorLevel's limits: rooms linked on a grid (at most
/// maxRooms), monster groups whose total threat stays within maxThreat, at most maxTrap traps.
/// A positive theme takes monsters of that theme; a negative theme -N takes those of themes 1 to N.
/// </summary>
public class DungeonGenerator
{
    public static int MAX_MONSTERS_IN_GROUP = 4;
    public static int MONSTER_POSITIONS = 6;
    static int PIRATE_THEME = 5;

    ManorLevel manorLevel;
    int theme;
    int level;
    List<int> themeList = new List<int>();

    public DungeonGenerator(ManorLevel manorLevel, int theme, int level)
    {
        this.manorLevel = manorLevel;
        this.theme = theme;
        this.level = level;
        if (theme < 0)
        {
            for (int t = 1; t <= -theme; t++) themeList.Add(t);
        }
        else
        {
            themeList.Add(theme);
        }
    }

    /// <summary>
    /// Rooms grow from the start room, each new room opening a door from a random room already
    /// placed; the exit is the room farthest from the start.
    /// </summary>
    public Dungeon generateDungeon(List<int> restrictionList)
    {
        int maxRooms = Mathf.Max(2, manorLevel.maxRooms);
        Dungeon dungeon = newDungeon(restrictionList);
        addRoom(dungeon, null, 0, 0);
        int roomNumber = Random.Range(Mathf.Max(2, (maxRooms * 2) / 3), maxRooms + 1);
        int guard = 0;
        while (dungeon.roomList.Count < roomNumber && guard++ < roomNumber * 50)
        {
            Room from = dungeon.roomList[Random.Range(0, dungeon.roomList.Count)];
            int dir = Random.Range(0, 4);
            int x = from.x + (dir == 0 ? 1 : dir == 1 ? -1 : 0);
            int y = from.y + (dir == 2 ? 1 : dir == 3 ? -1 : 0);
            if (getRoomAt(dungeon, x, y) == null) addRoom(dungeon, from, x, y);
        }
        dungeon.exitRoomId = getFarthestRoom(dungeon).roomId;
        fillDungeon(dungeon, themeList, restrictionList);
        return dungeon;
    }

    /// <summary>
    /// A ship: rooms one after the other (maxRooms), with pirate monsters besides those of the
    /// themes asked.
    /// </summary>
    public Dungeon GeneratePirateDungeon()
    {
        Dungeon dungeon = newDungeon(null);
        Room previous = null;
        for (int i = 0; i < Mathf.Max(2, manorLevel.maxRooms); i++)
        {
            previous = addRoom(dungeon, previous, i, 0);
        }
        dungeon.exitRoomId = previous.roomId;
        List<int> pirateThemes = new List<int>(themeList);
        pirateThemes.Add(PIRATE_THEME);
        fillDungeon(dungeon, pirateThemes, null);
        return dungeon;
    }

    Dungeon newDungeon(List<int> restrictionList)
    {
        Dungeon dungeon = new Dungeon();
        dungeon.theme = theme > 0 ? theme : -theme;
        dungeon.level = level;
        if (restrictionList != null) dungeon.manorRestrictionList = new List<int>(restrictionList);
        return dungeon;
    }

    Room addRoom(Dungeon dungeon, Room from, int x, int y)
    {
        Room room = new Room();
        room.roomId = dungeon.roomList.Count;
        room.x = x;
        room.y = y;
        dungeon.roomList.Add(room);
        if (from != null) from.linkTo(room);
        return room;
    }

    Room getRoomAt(Dungeon dungeon, int x, int y)
    {
        foreach (Room room in dungeon.roomList)
        {
            if (room.x == x && room.y == y) return room;
        }
        return null;
    }

    Room getFarthestRoom(Dungeon dungeon)
    {
        Dictionary<int, int> distances = DungeonValidator.getDistancesFromStart(dungeon);
        Room farthest = dungeon.roomList[0];
        foreach (Room room in dungeon.roomList)
        {
            if (distances.ContainsKey(room.roomId) && distances[room.roomId] > distances[farthest.roomId]) farthest = room;
        }
        return farthest;
    }

    /// <summary>
    /// The exit room gets the first group, then the other rooms but the start in random order, as
    /// long as a group still fits in the threat left; traps go in rooms without a group.
    /// </summary>
    void fillDungeon(Dungeon dungeon, List<int> themes, List<int> restrictionList)
    {
        List<Monster> candidates = getCandidates(themes, restrictionList);
        List<Room> rooms = new List<Room>();
        foreach (Room room in dungeon.roomList)
        {
            if (room.roomId != dungeon.startRoomId && room.roomId != dungeon.exitRoomId) rooms.Insert(Random.Range(0, rooms.Count + 1), room);
        }
        rooms.Insert(0, dungeon.getRoom(dungeon.exitRoomId));
        int threatLeft = manorLevel.maxThreat;
        foreach (Room room in rooms)
        {
            if (room == rooms[0] || Random.Range(0, 2) == 0)
            {
                Group group = generateGroup(candidates, threatLeft);
                if (group != null)
                {
                    room.group = group;
                    threatLeft -= getGroupThreat(group);
                }
            }
        }
        int trapsLeft = Random.Range(0, manorLevel.maxTrap + 1);
        foreach (Room room in rooms)
        {
            if (trapsLeft > 0 && room.group == null)
            {
                room.trap = 1;
                trapsLeft--;
            }
        }
    }

    List<Monster> getCandidates(List<int> themes, List<int> restrictionList)
    {
        List<Monster> candidates = new List<Monster>();
        foreach (Monster monster in GameModel.Instance.monsterList)
        {
            if (themes.Contains(monster.theme) && !monster.isBoss && !monster.isObstacle && monster.threat > 0
                && (restrictionList == null || !restrictionList.Contains(monster.monsterId)))
            {
                candidates.Add(monster);
            }
        }
        return candidates;
    }

    /// <summary>
    /// One to four monsters on distinct positions, each added only while the group's threat stays
    /// within the threat left; null when not even one fits.
    /// </summary>
    Group generateGroup(List<Monster> candidates, int threatLeft)
    {
        Group group = new Group();
        List<int> positions = new List<int>();
        for (int p = 0; p < MONSTER_POSITIONS; p++) positions.Insert(Random.Range(0, positions.Count + 1), p);
        int size = Random.Range(1, MAX_MONSTERS_IN_GROUP + 1);
        for (int i = 0; i < size && candidates.Count > 0; i++)
        {
            Monster monster = candidates[Random.Range(0, candidates.Count)];
            if (monster.threat > threatLeft) continue;
            threatLeft -= monster.threat;
            MonsterInPosition monsterInPosition = new MonsterInPosition();
            monsterInPosition.monsterId = monster.monsterId;
            monsterInPosition.pos = positions[i];
            group.monsterInPositionList.Add(monsterInPosition);
        }
        return group.monsterInPositionList.Count > 0 ? group : null;
    }

    public static int getGroupThreat(Group group)
    {
        int threat = 0;
        foreach (MonsterInPosition monsterInPosition in group.monsterInPositionList)
        {
            Monster monster = GameModel.Instance.getMonster(monsterInPosition.monsterId);
            if (monster != null) threat += monster.threat;
        }
        return threat;
    }
}
