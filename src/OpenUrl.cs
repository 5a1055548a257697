/*
 * Opens andoidURL when clicked and deactivates itself on start unless android is set. The iOS and
 * WP8 fields are not read here.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour
{
	public string andoidURL;
    public string iosURL;
    public string wp8URL;
    public bool android = true, IOS = true, WP8 = true;

    void Start()
    {
        if (!android)
        {
            gameObject.SetActive(false);
        }
    }

	void OnClick ()
	{
        Application.OpenURL(andoidURL);
	}
}
