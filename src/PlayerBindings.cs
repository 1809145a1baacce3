/// <summary>
/// The player's input actions, made with their default bindings on first use.
/// </summary>
public class PlayerBindings {

    private static PlayerBindings instance;
    public PlayerActions bindings;

    public static PlayerBindings Instance {
        get {
            if (instance == null) {
                instance = new PlayerBindings();
                instance.bindings = PlayerActions.CreateWithDefaultBindings();
            }
            return instance;
        }
    }
}
