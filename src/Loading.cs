/*
 * Starts an asynchronous load of loadedLevelName each time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour 
{


	void OnEnable ()
	{
		Application.LoadLevelAsync (LevelSelection_Script.loadedLevelName);
    }
	
}
