/*
 * Loads mainSceneName once at least minimumLoadTime real seconds have passed since Awake. Real
 * time is unaffected by timeScale. The _loadedMainScene flag stops Update from asking for the
 * scene again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
	public string mainSceneName;
	public float minimumLoadTime = 3f;

	float _startTime;
	bool _loadedMainScene;

	void Awake()
	{
		_startTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (!_loadedMainScene && Time.realtimeSinceStartup - _startTime >= minimumLoadTime)
		{
			LoadMainScene();
		}
	}

	void LoadMainScene()
	{
		_loadedMainScene = true;
		SceneManager.LoadScene(mainSceneName);
	}
}
