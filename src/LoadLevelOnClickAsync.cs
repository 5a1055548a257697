using UnityEngine;
using System.Collections;

/// <summary>
/// Simple button callback that will load the specified level.
/// </summary>

[AddComponentMenu("NGUI/Examples/Load Level On Click Async")]
public class LoadLevelOnClickAsync : MonoBehaviour
{
	public string levelName;

	/// <summary>
	/// Load the specified level on click event.
	/// </summary>

	void OnClick ()
	{
		// Clicks are ignored when no level name is set.
		if (!string.IsNullOrEmpty(levelName))
		{
            StartCoroutine(LoadNewLevel());
		}
	}

    IEnumerator LoadNewLevel()
    {
        var async = Application.LoadLevelAsync(levelName);

        // The dot animation only starts when a LoadingScreen exists.
        if (LoadingScreen.Instance)
        {
            StartCoroutine(LoadingScreen.Instance.LabelUpdate());
            yield return async;
        }
    }
}
