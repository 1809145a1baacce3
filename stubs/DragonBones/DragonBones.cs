// Stand-in for the DragonBones Unity runtime (namespace es.animania.unity.dragonbones), only imported by the game: one type so the namespace exists.
namespace es.animania.unity.dragonbones
{
    public enum ArmatureType { Armature }
}
