/*
 * Gives each Android or iOS save and load path of MobileCloudManager one public method, so it can
 * be triggered by hand; each logs a tag before the call.
 */
using UnityEngine;

public class CloudTest:MonoBehaviour{
	public void Start(){
	}
	public void TestSaveAndroid(){
		Debug.Log("TestLoadAndroid");
		MobileCloudManager.SaveInCloudAndroid();
	}

	public void TestLoadAndroid(){
		Debug.Log("TestLoadAndroid");
		MobileCloudManager.LoadDRSnapshot();
	}

	public void TestSaveiOS(){
		Debug.Log("TestSaveiOS");
		MobileCloudManager.SaveOnIOS();
	}

	public void TestLoadiOS(){
		Debug.Log("TestLoadiOS");
		MobileCloudManager.CheckIfWeNeedToLoadInCloudIOS();
	}
}
