/*
 * Base class for scene controllers that switch scenes. LoadLevel switches scenes synchronously.
 * The coroutines load asynchronously and drive a progress bar, with LoadingAnimation reading the
 * operation that LoadingLevel stores.
 */
using UnityEngine;
using System.Collections;

public class SceneManaer : MonoBehaviour 
{
	AsyncOperation async;
	public UIProgressBar loadingBar;
	
	public void LoadLevel(string levelName)
	{
		Application.LoadLevel(levelName);
	}
	
	IEnumerator LoadingLevel(string levelName)
	{
		async = Application.LoadLevelAsync(levelName);
	    yield return async;
	}
	
	IEnumerator LoadingAnimation()
	{
		while(async.progress < 1f)
		{
			loadingBar.value = async.progress;
			yield return new WaitForEndOfFrame();
		}
		loadingBar.value = 1f;
	}
}
