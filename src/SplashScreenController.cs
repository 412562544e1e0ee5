/*
 * Shows each sprite in Sprites in turn on a child Image. Each one fades in, holds, and fades out,
 * and the menu scene loads after the last one.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SplashScreenController : MonoBehaviour {
	public Sprite[] Sprites;
	public float WaitDuration;
	public float FadeDuration;

	private Image imageUI;

	// Use this for initialization
	void Start () {
		imageUI = GetComponentInChildren<Image>();
		StartCoroutine(StartSplashScreen());
	}

	IEnumerator StartSplashScreen(){
		yield return null;
		for (int i = 0; i < Sprites.Length; i++) {
			imageUI.sprite = Sprites[i];
			imageUI.DOColor(new Color(imageUI.color.r, imageUI.color.g, imageUI.color.b, 1), FadeDuration);
			// This wait covers the fade-in plus WaitDuration, so each sprite lasts WaitDuration +
			// 2 × FadeDuration in total.
			yield return new WaitForSeconds(WaitDuration + FadeDuration);
			imageUI.DOColor(new Color(imageUI.color.r, imageUI.color.g, imageUI.color.b, 0), FadeDuration);
			yield return new WaitForSeconds(FadeDuration);
		}

		SceneManager.SwitchScene("MenuScene");
	}
}
