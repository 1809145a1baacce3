using UnityEngine;
using System.Text.RegularExpressions;

//little tool to replace the sprites of current group monsters
public class SpriteReplacer
{

  //new sprite path with good monster id
  public static string getNewSpritePath(string spriteName, int monsterId)
  {
    //current group base monster id
    var baseId = Regex.Match(spriteName, "monster_([^)]*)_").Groups[1].Value;
    // The greedy capture runs to the last underscore, so "monster_12_walk_1" captures "12_walk"
    // and is cut back to "12". With monsterId 7, the result is
    // "sprites/monsters/monster_7/monster_7_walk_1".
    if(baseId.Contains("_"))
    {
      baseId = baseId.Substring(0, baseId.IndexOf("_"));
    }
    baseId = baseId.Replace("_", string.Empty);
    var newPath = "sprites/monsters/monster_" + monsterId + "/" + spriteName.Replace("monster_"+baseId, "monster_"+monsterId);
    return newPath;
  }

}
