using UnityEngine;

namespace Com.Services.InApp
{
public class InAppStoreLabel : MonoBehaviour 
{
	private string StoreName 
	{
		get
		{
#if UNITY_IPHONE
            return AppleStoreName;
#endif
			return GoogleStoreName;
		}
	}

    private string AppleStoreName = "App Store";
    private string GoogleStoreName = "Google Play";

	void Start () 
	{
		GetComponent<tk2dTextMesh>().text = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.ConnectionToStore"), StoreName);
	}
}
}
