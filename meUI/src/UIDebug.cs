/*
 * Stores a static handle to itself on Start. Reload sets the saved "CurrentLevel" to 1 and loads
 * scene index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIDebug : MonoBehaviour
{
	public static UIDebug debug;
	public Text debugText;

	// Use this for initialization
	void Start ()
	{
		debug = this;
	}
	
	public void SetText(string text)
	{
    }

    public void Reload()
    {
        // Written before the load so the reloaded scene reads level 1.
        PlayerPrefs.SetInt("CurrentLevel", 1);
        SceneManager.LoadScene(0);
    }
}
