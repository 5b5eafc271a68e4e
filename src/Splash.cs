/*
 * Starts a data download, waits for it to finish, then begins loading the "Game" scene
 * asynchronously, showing a grey "Loading ..." label meanwhile. The object survives scene loads,
 * and the static instance is set on Awake and cleared on destroy.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour 
{
    private static Splash _instance;
    public static Splash instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;

        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        _instance = null;
    }

	IEnumerator Start () 
    {
        DataDownload.instance.BeginDownload(true);
        // The scene load starts only after this download wait completes.
        yield return StartCoroutine(DataDownload.instance.WaitUntilCompleted());
        Toolbox.SceneLoad.BeginAsyncLoad("Game");
	}

    private void OnGUI()
    {
        int width = Screen.width;

        // Always 0, since width equals the screen width.
        int x = Screen.width / 2 - width / 2;
        int y = (int)(Screen.height * 0.8f);

        GUIStyle style = GUI.skin.GetStyle("Label");

        style.alignment = TextAnchor.UpperCenter;
        style.normal.textColor = new Color(0.3f, 0.3f, 0.3f, 1);
        // For example, 160 dpi gives 20; 240 dpi or more is capped at 30.
        int fontSize = (int)(Screen.dpi / 8.0f);
        if (fontSize > 30)
        {
            fontSize = 30;
        }
        style.fontSize = fontSize;

        GUI.Label(new Rect(x, y, width, 50), "Loading ...");
    }
}
