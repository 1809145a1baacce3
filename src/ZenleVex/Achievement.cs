/*
 * Achievement data: a tag, a type, a target value and a fame amount.
 */
namespace ZenleVex
{
    public class Achievement
    {
        public string tag { get; set; }
        public AchievementType type { get; set; }
        public int objective;
        public int fame;
    }
}
