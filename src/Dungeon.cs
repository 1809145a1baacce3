using System.Collections.Generic;

/// <summary>
/// A dungeon: its theme (1 to 4 acts, 5 pirate), trap level, level, rooms and the ids of its
/// start and exit rooms. Rooms refer to each other by id so the dungeon saves as plain JSON.
/// </summary>
public class Dungeon
{
    public int theme = 1;
    public int trapLevel = 1;
    public int level = 1;
    public List<int> manorRestrictionList = new List<int>();
    public List<Room> roomList = new List<Room>();
    public int startRoomId;
    public int exitRoomId;

    public Room getRoom(int roomId)
    {
        foreach (Room room in roomList)
        {
            if (room.roomId == roomId) return room;
        }
        return null;
    }

    public int getThreat()
    {
        int threat = 0;
        foreach (Room room in roomList)
        {
            if (room.group != null) threat += DungeonGenerator.getGroupThreat(room.group);
        }
        return threat;
    }

    public int getNumberOfTraps()
    {
        int traps = 0;
        foreach (Room room in roomList)
        {
            if (room.trap > 0) traps++;
        }
        return traps;
    }

    public int getNumberOfGroups()
    {
        int groups = 0;
        foreach (Room room in roomList)
        {
            if (room.group != null && room.group.monsterInPositionList.Count > 0) groups++;
        }
        return groups;
    }

    public override string ToString()
    {
        return "dungeon theme " + theme + " level " + level + " : " + roomList.Count + " rooms, " + getNumberOfGroups() + " groups, threat " + getThreat() + ", " + getNumberOfTraps() + " traps";
    }
}
