// Stand-in for the ootii camera controller (namespace com.ootii.Cameras), only imported by the game: one type so the namespace exists.
namespace com.ootii.Cameras
{
    public enum CameraMode { None }
}
