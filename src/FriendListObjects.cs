using System.Collections.Generic;

/// <summary>
/// The backend's answer to the friend list: the friends that have an online profile.
/// </summary>
public class FriendListObjects {

    public List<Friend> friendList;
}
