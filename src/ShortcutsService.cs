/*
 * Keeps the player's keyboard shortcuts in the saved settings. It builds defaults, looks bindings
 * up by action, edits or adds bindings, checks key clashes and polls Unity input for one- or
 * two-key combinations. Get is the shared entry point. When an action is missing, Get merges in
 * defaults and saves, so lookups and press checks can rewrite the settings. initShortcuts replaces
 * and saves the whole list, so Get keeps a reference to the old list first to preserve the
 * player's bindings.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShortcutsService {



	public static List<PlayerShortcut> GetShortcutList(){
		return PlayerModel.Instance.settings.shortcutList;
	}

	/// <summary>
	/// Returns the shortcut bound to an action. When it is missing, the defaults of every missing
	/// action are added once (the bindings already set are kept); still null if the defaults lack it.
	/// </summary>
	public static PlayerShortcut Get(ShortcutAction action)
	{
		foreach(PlayerShortcut playerShortcut in GetShortcutList()){
			if (playerShortcut.action == action) {
				return playerShortcut;
			}
		}

		// The defaults are rebuilt, then the player's list takes back its bindings, plus the
		// defaults of the actions it lacks.
		List<PlayerShortcut> playerShortcutList = GetShortcutList ();
		// This replaces the settings list with fresh defaults and saves them. playerShortcutList
		// still refers to the player's old list.
		initShortcuts ();
		foreach(PlayerShortcut defaultShortcut in GetShortcutList()){
			if (!playerShortcutList.Exists (s => s.action == defaultShortcut.action))
				playerShortcutList.Add (defaultShortcut);
		}
		// Puts the player's extended list back and saves again, overwriting the defaults-only
		// save.
		PlayerModel.Instance.settings.shortcutList = playerShortcutList;
		PlayerModel.Instance.settings.Save ();

		foreach(PlayerShortcut playerShortcut in GetShortcutList()){
			if (playerShortcut.action == action) {
				return playerShortcut;
			}
		}

		// Reached only if the default set also lacks the action.
		return null;
	}



	/// <summary>
	/// Copies both keys onto the binding Get finds for the action. When none is found, it appends
	/// the given object itself.
	/// </summary>
	public static void SaveOrEditShortcut(PlayerShortcut shortcut)
	{
		// Get may add the defaults of missing actions before the lookup, so the saved list can
		// differ from the one seen before this call.
		var existingShortcut = Get (shortcut.action);

		if (existingShortcut != null) 
		{
			var position = PlayerModel.Instance.settings.shortcutList.IndexOf (existingShortcut);
		
			existingShortcut.key1 = shortcut.key1;
			existingShortcut.key2 = shortcut.key2;

			// The object was edited in place, so this reassigns the same reference to its slot.
			if (position != -1) {
				PlayerModel.Instance.settings.shortcutList [position] = existingShortcut;
			}
	
		}
		else
		{
			PlayerModel.Instance.settings.shortcutList.Add (shortcut);
		}

		PlayerModel.Instance.settings.Save ();
	}

	/// <summary>
	/// A stored binding counts as a clash when key1 matches, unless key1 is in Shortcut.CTRL_KEYS;
	/// in that case key2 must match too. Also, with a CTRL_KEYS key1, a matching key2 alone counts
	/// whatever the stored key1 is. A shortcut already in the list matches itself.
	/// </summary>
	public static bool Exist(PlayerShortcut shortcut)
	{
		foreach (PlayerShortcut storedShortcut in GetShortcutList()) {
		
			if (shortcut.key1 == storedShortcut.key1) {
				if (Shortcut.CTRL_KEYS.Contains (shortcut.key1)) {
					if (shortcut.key2 == storedShortcut.key2)
						return true;
				} else {
					return true;
				}
			} else if (Shortcut.CTRL_KEYS.Contains (shortcut.key1)) {
				if (shortcut.key2 == storedShortcut.key2)
					return true; 
			} 
		}

		return false;
	}

	/// <summary>
	/// Returns true on the frame key1 is released. A binding with a key2 other than None also needs
	/// key2 released on that same frame.
	/// </summary>
	public static bool doesShortcutPressedByPlayer(ShortcutAction shortcutAction)
	{
		PlayerShortcut shortcut = Get (shortcutAction);

		if (Input.GetKeyUp (shortcut.key1)) {
		
			if (shortcut.key2 != KeyCode.None) {
				if (Input.GetKeyUp (shortcut.key2)) {
					return true;
				}
			}
			else
				return true;
		}

		return false;
	}

	/// <summary>
	/// Same rule with Input.GetKey, so it stays true every frame the keys are held.
	/// </summary>
	public static bool doesShortcutPressedInContinueByPlayer(ShortcutAction shortcutAction)
	{
		PlayerShortcut shortcut = Get (shortcutAction);

		if (Input.GetKey (shortcut.key1)) {

			if (shortcut.key2 != KeyCode.None) {
				if (Input.GetKey (shortcut.key2)) {
					return true;
				}
			}
			else
				return true;
		}

		return false;
	}

	/// <summary>
	/// Defaults are: arrows for movement, LeftShift plus a letter for the three spells, keypad 1 to
	/// 6 for skills, and camera keys. A French system language gets Z and Q where others get W and
	/// A.
	/// </summary>
	public static void initShortcuts()
	{
		List<PlayerShortcut> shortcutList = new List<PlayerShortcut> ();

		PlayerShortcut down = new PlayerShortcut ();
		down.action = ShortcutAction.MOVE_DOWN;
		down.key1 = KeyCode.DownArrow;
		shortcutList.Add (down);

		PlayerShortcut top = new PlayerShortcut ();
		top.action = ShortcutAction.MOVE_TOP;
		top.key1 = KeyCode.UpArrow;
		shortcutList.Add (top);

		PlayerShortcut left = new PlayerShortcut ();
		left.action = ShortcutAction.MOVE_LEFT;
		left.key1 = KeyCode.LeftArrow;
		shortcutList.Add (left);

		PlayerShortcut right = new PlayerShortcut ();
		right.action = ShortcutAction.MOVE_RIGHT;
		right.key1 = KeyCode.RightArrow;
		shortcutList.Add (right);


		PlayerShortcut sort1_Shortcut = new PlayerShortcut ();
		sort1_Shortcut.action = ShortcutAction.SPELL_1;
		sort1_Shortcut.key1 = KeyCode.LeftShift;
		sort1_Shortcut.key2 = KeyCode.A;
		shortcutList.Add (sort1_Shortcut);

		PlayerShortcut sort2_Shortcut = new PlayerShortcut ();
		sort2_Shortcut.action = ShortcutAction.SPELL_2;
		sort2_Shortcut.key1 = KeyCode.LeftShift;
		sort2_Shortcut.key2 = KeyCode.Z;
		shortcutList.Add (sort2_Shortcut);

		PlayerShortcut sort3_Shortcut = new PlayerShortcut ();
		sort3_Shortcut.action = ShortcutAction.SPELL_3;
		sort3_Shortcut.key1 = KeyCode.LeftShift;
		sort3_Shortcut.key2 = KeyCode.E;
		shortcutList.Add (sort3_Shortcut);

		PlayerShortcut skill1_Shortcut = new PlayerShortcut ();
		skill1_Shortcut.action = ShortcutAction.SKILL_1;
		skill1_Shortcut.key1 = KeyCode.Keypad1;
		shortcutList.Add (skill1_Shortcut);

		PlayerShortcut skill2_Shortcut = new PlayerShortcut ();
		skill2_Shortcut.action = ShortcutAction.SKILL_2;
		skill2_Shortcut.key1 = KeyCode.Keypad2;
		shortcutList.Add (skill2_Shortcut);

		PlayerShortcut skill3_Shortcut = new PlayerShortcut ();
		skill3_Shortcut.action = ShortcutAction.SKILL_3;
		skill3_Shortcut.key1 = KeyCode.Keypad3;
		shortcutList.Add (skill3_Shortcut);

		PlayerShortcut skill4_Shortcut = new PlayerShortcut ();
		skill4_Shortcut.action = ShortcutAction.SKILL_4;
		skill4_Shortcut.key1 = KeyCode.Keypad4;
		shortcutList.Add (skill4_Shortcut);

		PlayerShortcut skill5_Shortcut = new PlayerShortcut ();
		skill5_Shortcut.action = ShortcutAction.SKILL_5;
		skill5_Shortcut.key1 = KeyCode.Keypad5;
		shortcutList.Add (skill5_Shortcut);

		PlayerShortcut skill6_Shortcut = new PlayerShortcut ();
		skill6_Shortcut.action = ShortcutAction.SKILL_6;
		skill6_Shortcut.key1 = KeyCode.Keypad6;
		shortcutList.Add (skill6_Shortcut);

		PlayerShortcut camera_top = new PlayerShortcut ();
		camera_top.action = ShortcutAction.CAMERA_TOP;
		if (Application.systemLanguage.Equals(SystemLanguage.French)) {
			camera_top.key1 = KeyCode.Z;
		}
		else
			camera_top.key1 = KeyCode.W;

		shortcutList.Add (camera_top);

		PlayerShortcut camera_left = new PlayerShortcut ();
		camera_left.action = ShortcutAction.CAMERA_LEFT;
		if (Application.systemLanguage.Equals(SystemLanguage.French)) {
			camera_left.key1 = KeyCode.Q;
		}
		else
			camera_left.key1 = KeyCode.A;
		shortcutList.Add (camera_left);

		PlayerShortcut camera_down = new PlayerShortcut ();
		camera_down.action = ShortcutAction.CAMERA_DOWN;
		camera_down.key1 = KeyCode.S;
		shortcutList.Add (camera_down);

		PlayerShortcut camera_right = new PlayerShortcut ();
		camera_right.action = ShortcutAction.CAMERA_RIGHT;
		camera_right.key1 = KeyCode.D;
		shortcutList.Add (camera_right);

		// Replaces the list outright and saves it, dropping custom bindings unless the caller kept
		// the old list.
		PlayerModel.Instance.settings.shortcutList = shortcutList;

		PlayerModel.Instance.settings.Save ();
	}
}
