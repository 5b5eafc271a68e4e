/*
 * Converts a TouchBox rect from world units, centred on the camera view, into a GUI pixel rect. It
 * then draws that rect as a GUI.Box, with or without a label.
 */
using UnityEngine;

public static class TouchBoxHelper {
	/// <summary>
	/// The camera's position is not used. Example: size 5, aspect 2, 800x400 pixels; rect x -10..0,
	/// y 0..5 shifts to 0..10, 5..10, normalises to 0..0.5, 0.5..1, flips to y 0..0.5, and gives
	/// pixels 0..400, 0..200.
	/// </summary>
	private static Rect GUIBoxRectFromTouchBoxRect(Rect touchBoxRect, Camera camera) {
		float height = camera.orthographicSize * 2.0f;
		float width = height * camera.aspect;

		float pixelWidth = camera.pixelWidth;
		float pixelHeight = camera.pixelHeight;

		float yAdjustment = height * 0.5f;
		float xAdjustment = width * 0.5f;

		Rect newRect = new Rect();

		newRect = touchBoxRect;

		newRect.xMin += xAdjustment;
		newRect.yMin += yAdjustment;
		
		newRect.xMax += xAdjustment;
		newRect.yMax += yAdjustment;
		
		newRect.xMin /= width;
		newRect.yMin /= height;
		newRect.xMax /= width;
		newRect.yMax /= height;
		
		// Adjust for GUI space inversions
		float newYMin = 1f - newRect.yMin;
		float newYMax = 1f - newRect.yMax;
		
		// GUI y grows downward, so the flipped values swap to keep yMin below yMax.
		newRect.yMin = newYMax;
		newRect.yMax = newYMin;
		
		newRect.xMin *= pixelWidth;
		newRect.yMin *= pixelHeight;
		newRect.xMax *= pixelWidth;
		newRect.yMax *= pixelHeight;

		return newRect;
	}
	
	public static void DrawTouchBoxGUIBox(TouchBox touchBox, string text, Camera camera) {
		Rect guiRect = GUIBoxRectFromTouchBoxRect(touchBox.rect, camera);
		
		GUI.Box(guiRect, text);
	}
	
	public static void DrawTouchBoxGUIBox(TouchBox touchBox, Camera camera) {
		Rect guiRect = GUIBoxRectFromTouchBoxRect(touchBox.rect, camera);
		
		// Casting null to Texture picks that overload of GUI.Box, so no label is drawn.
		GUI.Box(guiRect, (Texture)null);
	}
}
