/*
 * Declares the game's InControl action set. The constructor creates every named action and joins
 * each stick's four direction actions into a two-axis action, and CreateWithDefaultBindings adds
 * the default keyboard and pad bindings. Menus read it through the two-axis actions, as
 * MenuWithSelectableElements does with move.Up and move.Down, and confirm or cancel through A and
 * B.
 */
using InControl;

/// <summary>
/// The game's pad and keyboard actions (A confirm, B back, X/Y, start, bumpers, triggers, any key, the two
/// sticks).
/// </summary>
public class PlayerActions : PlayerActionSet {

    public PlayerAction A;
    public PlayerAction B;
    public PlayerAction X;
    public PlayerAction Y;
    public PlayerAction start;
    public PlayerAction anyKey;
    public PlayerAction leftBumper;
    public PlayerAction rightBumper;
    public PlayerAction leftTrigger;
    public PlayerAction rightTrigger;
    public PlayerAction moveUp, moveDown, moveLeft, moveRight;
    public PlayerAction rightMoveUp, rightMoveDown, rightMoveLeft, rightMoveRight;
    /// <summary>
    /// Combines the left stick, the D-pad and the arrow keys; its Up and Down also drive menu
    /// selection.
    /// </summary>
    public PlayerTwoAxisAction move;
    /// <summary>
    /// Right stick only; no keyboard key is bound to it.
    /// </summary>
    public PlayerTwoAxisAction rightMove;

    public PlayerActions() {
        // The names identify each action within the set.
        A = CreatePlayerAction("A");
        B = CreatePlayerAction("B");
        X = CreatePlayerAction("X");
        Y = CreatePlayerAction("Y");
        start = CreatePlayerAction("Start");
        anyKey = CreatePlayerAction("AnyKey");
        leftBumper = CreatePlayerAction("LeftBumper");
        rightBumper = CreatePlayerAction("RightBumper");
        leftTrigger = CreatePlayerAction("LeftTrigger");
        rightTrigger = CreatePlayerAction("RightTrigger");
        moveUp = CreatePlayerAction("MoveUp");
        moveDown = CreatePlayerAction("MoveDown");
        moveLeft = CreatePlayerAction("MoveLeft");
        moveRight = CreatePlayerAction("MoveRight");
        rightMoveUp = CreatePlayerAction("RightMoveUp");
        rightMoveDown = CreatePlayerAction("RightMoveDown");
        rightMoveLeft = CreatePlayerAction("RightMoveLeft");
        rightMoveRight = CreatePlayerAction("RightMoveRight");
        // The argument order is negative X, positive X, negative Y, positive Y, so left and down
        // are the negative directions; swapping them would invert the axes.
        move = CreateTwoAxisPlayerAction(moveLeft, moveRight, moveDown, moveUp);
        rightMove = CreateTwoAxisPlayerAction(rightMoveLeft, rightMoveRight, rightMoveDown, rightMoveUp);
    }

    public static PlayerActions CreateWithDefaultBindings() {
        PlayerActions actions = new PlayerActions();
        // Return is bound here and to anyKey, just as Escape is bound to B and anyKey, so a single
        // press sets both actions.
        actions.A.AddDefaultBinding(Key.Return);
        actions.A.AddDefaultBinding(InputControlType.Action1);
        actions.B.AddDefaultBinding(Key.Escape);
        actions.B.AddDefaultBinding(InputControlType.Action2);
        // X, Y, start, the bumpers and the triggers have pad bindings only; no key triggers them.
        actions.X.AddDefaultBinding(InputControlType.Action3);
        actions.Y.AddDefaultBinding(InputControlType.Action4);
        actions.start.AddDefaultBinding(InputControlType.Start);
        // anyKey gathers Space, Return, Escape and the pad's Action1, Action2 and Start, so one
        // action can test for any of them.
        actions.anyKey.AddDefaultBinding(Key.Space);
        actions.anyKey.AddDefaultBinding(Key.Return);
        actions.anyKey.AddDefaultBinding(Key.Escape);
        actions.anyKey.AddDefaultBinding(InputControlType.Action1);
        actions.anyKey.AddDefaultBinding(InputControlType.Action2);
        actions.anyKey.AddDefaultBinding(InputControlType.Start);
        actions.leftBumper.AddDefaultBinding(InputControlType.LeftBumper);
        actions.rightBumper.AddDefaultBinding(InputControlType.RightBumper);
        actions.leftTrigger.AddDefaultBinding(InputControlType.LeftTrigger);
        actions.rightTrigger.AddDefaultBinding(InputControlType.RightTrigger);
        // Each direction gets its arrow key, the left stick and the D-pad, all feeding move.
        actions.moveUp.AddDefaultBinding(Key.UpArrow);
        actions.moveUp.AddDefaultBinding(InputControlType.LeftStickUp);
        actions.moveUp.AddDefaultBinding(InputControlType.DPadUp);
        actions.moveDown.AddDefaultBinding(Key.DownArrow);
        actions.moveDown.AddDefaultBinding(InputControlType.LeftStickDown);
        actions.moveDown.AddDefaultBinding(InputControlType.DPadDown);
        actions.moveLeft.AddDefaultBinding(Key.LeftArrow);
        actions.moveLeft.AddDefaultBinding(InputControlType.LeftStickLeft);
        actions.moveLeft.AddDefaultBinding(InputControlType.DPadLeft);
        actions.moveRight.AddDefaultBinding(Key.RightArrow);
        actions.moveRight.AddDefaultBinding(InputControlType.LeftStickRight);
        actions.moveRight.AddDefaultBinding(InputControlType.DPadRight);
        actions.rightMoveUp.AddDefaultBinding(InputControlType.RightStickUp);
        actions.rightMoveDown.AddDefaultBinding(InputControlType.RightStickDown);
        actions.rightMoveLeft.AddDefaultBinding(InputControlType.RightStickLeft);
        actions.rightMoveRight.AddDefaultBinding(InputControlType.RightStickRight);
        return actions;
    }
}
