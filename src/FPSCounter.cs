/*
 * Draws a smoothed frame time and frame rate in white in the top-left corner, with text sized to
 * 2% of screen height.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{

	private float deltaTime = 0f;


	void Update()
	{
		// Moves the average a tenth of the way toward each new frame time: from 16 ms, a 33 ms
		// frame gives 17.7 ms.
		this.deltaTime += (Time.deltaTime - this.deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color(1f, 1f, 1f, 1f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}

}
