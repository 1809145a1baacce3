// Stand-in for DOTween (namespace DG.Tweening), only imported by the game: one type so the namespace exists.
namespace DG.Tweening
{
    public enum Ease { Linear }
}
