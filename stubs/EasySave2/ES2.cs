// Stand-in for Easy Save 2 (namespace ES2), only imported by the game: one type so the namespace exists.
namespace ES2
{
    public enum ES2SaveLocation { File }
}
