// Stand-in for the socket library imported as namespace Socket, only imported by the game: one type so the namespace exists.
namespace Socket
{
    public enum SocketState { Closed }
}
