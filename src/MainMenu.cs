/*
 * Hides its panel and restarts the match on New Game, and quits on Exit.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{	
	private UIPanel panel;
	
	void Start ()
	{
		panel = GetComponent<UIPanel>();
	}	
	
	void Update ()
	{
		
	}
	
	void OnNewGameClick() {
		panel.alpha = 0f;
		Game.Restart();
	}
	
	void OnExitClick() {
		Application.Quit();
	}
}
