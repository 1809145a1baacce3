using System.Collections.Generic;

/// <summary>
/// Checks a generated dungeon: rooms with distinct ids and two-way doors, start and exit rooms
/// present, every room reachable from the start, and at least one monster group. With checkSize,
/// it also needs MIN_ROOMS rooms (a pirate ship is checked without it).
/// </summary>
public class DungeonValidator
{
    public static int MIN_ROOMS = 5;

    public static bool isDungeonValid(Dungeon dungeon)
    {
        return isDungeonValid(dungeon, true);
    }

    public static bool isDungeonValid(Dungeon dungeon, bool checkSize)
    {
        if (dungeon == null || dungeon.roomList == null || dungeon.roomList.Count < 2) return false;
        if (checkSize && dungeon.roomList.Count < MIN_ROOMS) return false;
        if (dungeon.getRoom(dungeon.startRoomId) == null || dungeon.getRoom(dungeon.exitRoomId) == null) return false;
        if (dungeon.startRoomId == dungeon.exitRoomId) return false;
        HashSet<int> ids = new HashSet<int>();
        foreach (Room room in dungeon.roomList)
        {
            if (!ids.Add(room.roomId)) return false;
            foreach (int linkedId in room.linkedRoomIdList)
            {
                Room linked = dungeon.getRoom(linkedId);
                if (linked == null || !linked.linkedRoomIdList.Contains(room.roomId)) return false;
            }
        }
        if (getDistancesFromStart(dungeon).Count != dungeon.roomList.Count) return false;
        return dungeon.getNumberOfGroups() > 0;
    }

    /// <summary>
    /// Number of doors from the start room to each room it reaches.
    /// </summary>
    public static Dictionary<int, int> getDistancesFromStart(Dungeon dungeon)
    {
        Dictionary<int, int> distances = new Dictionary<int, int>();
        Queue<Room> queue = new Queue<Room>();
        Room start = dungeon.getRoom(dungeon.startRoomId);
        if (start == null) return distances;
        distances[start.roomId] = 0;
        queue.Enqueue(start);
        while (queue.Count > 0)
        {
            Room room = queue.Dequeue();
            foreach (int linkedId in room.linkedRoomIdList)
            {
                Room linked = dungeon.getRoom(linkedId);
                if (linked != null && !distances.ContainsKey(linkedId))
                {
                    distances[linkedId] = distances[room.roomId] + 1;
                    queue.Enqueue(linked);
                }
            }
        }
        return distances;
    }
}
