using UnityEngine;

/// <summary>
/// The menus shown over a scene (bottom bar, team panel); registers itself on the player model.
/// </summary>
public class MenusInstance : MonoBehaviour
{
    public BottomBar bottomBar;
    public TeamLoader rightMenu;

    void Awake()
    {
        PlayerModel.Instance.menusInstance = this;
    }
}
