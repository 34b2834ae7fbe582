/*
 * Turns percentages into pixel sizes based on the screen or a Rect, for layout code. These are
 * instance methods, so callers need a GUIUtils object.
 */
using UnityEngine;

public class GUIUtils
{

	/// <summary>
	/// Mirrors y against the screen height, adds the padding and centres the object by half its
	/// height. With a height of 800, y = 200, 10 percent and padding 5, the result is 800 - 200 + 5
	/// - 40 = 565.
	/// </summary>
	public float CalculateButtonYPoint(float objectYPoint, int objectHeightPercent, int padding) {
		float objectHeightMultiplier = objectHeightPercent/100f;
		float objectHeight = Screen.height * objectHeightMultiplier;
		return Screen.height - objectYPoint + padding - (objectHeight/2);
	}

	public int ScreenWidthPercent(float percent) {
		float multiplier = percent/100f;
		float pixelWidth = Screen.width * multiplier;
		return (int)pixelWidth;
	}

	public int RectWidthPercent(Rect rect, float percent) {
		float multiplier = percent/100f;
		float pixelWidth = rect.width* multiplier;
		return (int)pixelWidth;
	}

	/// <summary>
	/// The result is truncated. With a height of 768, 10 percent gives 76.8, which becomes 76.
	/// </summary>
	public int ScreenHeightPercent(float percent) {
		float multiplier = percent/100f;
		float pixelHeight = Screen.height * multiplier;
		return (int)pixelHeight;
	}

	public int RectHeightPercent(Rect rect, float percent) {
		float multiplier = percent/100f;
		float pixelHeight = rect.height * multiplier;
		return (int)pixelHeight;
	}

	/// <summary>
	/// Returns the pixel line that many percent up from the bottom. With a height of 768 and 10
	/// percent, that is 768 - 76 = 692.
	/// </summary>
	public int ScreenHeightMinPercent(float percent) {
		float multiplier = percent/100f;
		float pixelHeight = Screen.height * multiplier;
		return Screen.height - (int)pixelHeight;
	}
}
