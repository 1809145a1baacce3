using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]public class Settings : LocalDataObject {
	
	public string STORAGE_FILE="settings.json";

	// default initialisation (to be used for new settings)
	public Settings () {
		// set default here
		preferedLanguage= null;
		fullScreen=true;
		// This is evaluated when defaults are built, so new settings take the resolution
		// SupportedResolutionUtils picks as best.
		selectedResolution=SupportedResolutionUtils.GetTheBestResolution();
		soundEnable=true;
		musicEnable=true;
		soundVolume=0.5f;
		musicVolume=0.5f;
		activeLifeBar=true;
		cameraFocused=true;
		shortcutList = new List<PlayerShortcut>();
		// This runs last, so new settings start with whatever language Strings currently reports,
		// replacing the null set above.
		preferedLanguage=getCurrentLanguage();
	}

	public string preferedLanguage {set; get;}
	public bool fullScreen {set; get;}
	public SupportedResolution selectedResolution {set; get;}
	public bool soundEnable {set; get;}
	public bool musicEnable {set; get;}
	public float soundVolume {set; get;}
	public float musicVolume {set; get;}
	public bool activeLifeBar {set; get;}
	public bool cameraFocused {set; get;}
	public float cameraDistance = 1.5f;
	public float  cameraDistanceDungeonBuilder=3.0f;
	public bool alreadyCreatedADungeon {set; get;}
	public bool communityTranslationProposed;
	public bool facebookConnexionAsked;
	/// <summary>
	/// The constructor sets neither this list nor permission, so both are null on new settings,
	/// unlike shortcutList, which starts empty.
	/// </summary>
	public List<string> helpReadList {set; get;}
	/// <summary>the permission contain a line about what the user must have accepted</summary>
	public List<string> permission;
	public List<PlayerShortcut> shortcutList;
	public int commentaryType;
	/// <Summary>Say if the user refuse to log in the play center</Summary>
	public bool refusedPlayCenter;

	/// <summary>if true, the game will record the gameplay. If false, the game won't record anything.</summary>
	public bool enabledRecording = true;

	/// <summary>the FPS of the record, in term of content</summary>
	public int recordFPS = 30;
	public bool isCloudEnableOnMobile = true;
	
	public static string getCurrentLanguage() {
		return Strings.getCurrentLanguage();
	}

}
