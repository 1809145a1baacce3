using System.Collections.Generic;

/// <summary>
/// One room of a dungeon: its grid cell, the rooms its doors lead to (by id), its monster group
/// (null when empty), its trap (0 when none) and the event of its fight.
/// </summary>
public class Room
{
    public int roomId;
    public int x;
    public int y;
    public List<int> linkedRoomIdList = new List<int>();
    public Group group;
    public int trap;
    public FightEventType fightEventType;

    public Group getMonsterGroup()
    {
        return group;
    }

    public void linkTo(Room other)
    {
        if (!linkedRoomIdList.Contains(other.roomId)) linkedRoomIdList.Add(other.roomId);
        if (!other.linkedRoomIdList.Contains(roomId)) other.linkedRoomIdList.Add(roomId);
    }
}
