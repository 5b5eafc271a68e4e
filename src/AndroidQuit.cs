using UnityEngine;

/// <summary>
/// Handles the Android back key. Outside the quiz (the start menu, the map and their menus), back
/// quits the app. While a question is being answered, with no popup or tutorial up, back leaves the
/// quiz for the map; at other times in the quiz it is ignored.
/// </summary>
public class AndroidQuit : MonoBehaviour
{
	/// <summary>
	/// Set when More games has opened the more-apps page (Amazon builds). The next back press
	/// closes that page, so it is used up here without acting on the game.
	/// </summary>
	public static bool morePressed = false;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) == false)
			return;

		if (morePressed)
		{
			morePressed = false;
			return;
		}

		if (Example.gameStatus != Example.PLAYING_GAME)
		{
			Application.Quit();
		}
		else if (Example.newGameStatus == Example.PLAYING_GAME &&
			Example.comp.currentQuizStatus.status == Example.QuizStatus.ANSWERING_QUESTION &&
			PopupQQ.comp.doingPopup == false && Tutorials.comp.doingTutorial == false)
		{
			// As the X on the quiz intro does, so the map does not replay the last level-up.
			Example.comp.levelUpFlag = Example.comp.chapterUpFlag = false;
			Example.comp.backToMapAndroidBack();
		}
	}
}
