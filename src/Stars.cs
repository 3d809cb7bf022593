/*
 * Shows the fill sprite for the first progress stars and the empty sprite for the rest, then saves
 * progress clamped to the star count. Hides itself when stars are turned off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stars : MonoBehaviour {
	public Image[] stars;
	public Sprite empty;
	public Sprite fill;
	
	void Start () {
		if(!LevelsManager.UseStars)
		{
			gameObject.SetActive(false);
			return;
		}
		
		int progress = GameMenu.Instance.Progress;
		
		for(int i=0; i<stars.Length; i++)
			stars[i].sprite = (i < progress) ? fill : empty;
		
		LevelsManager.SetProgress(LevelsManager.CurrentLevel, Mathf.Clamp(progress, 0, stars.Length));
	}
}
