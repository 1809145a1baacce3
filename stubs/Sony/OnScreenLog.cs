// Stand-in for the Sony sample helper OnScreenLog: the lines it would draw on screen are kept in memory.
using System.Collections.Generic;

public static class OnScreenLog
{
    public static readonly List<string> lines = new List<string>();
    public static void Add(string msg) { lines.Add(msg); }
}
