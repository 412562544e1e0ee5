/*
 * Plays the credits scene. Each credit string is shown in turn at the screen centre, then a logo
 * fades in and out and the menu scene loads. Pressing Return jumps to the menu at any time.
 * Background music starts only if none is already playing.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class CreditSceneController : MonoBehaviour {
	public string[] Credits;
	public float[] Durations;
	public Vector2 MinPosition;
	public Vector2 MaxPosition;
	public FadeInText _CreditText;
	public float LogoDuration;
	public SpriteRenderer LogoMaxi;

	private Vector3 CenterPosition;

	void Start() {
		if (!SoundManager.IsBackgroundMusicPlaying()) {
			SoundManager.PlayBackgroundMusic("OP", true);
		}

		CenterPosition = _CreditText.gameObject.transform.position;
		StartCredit();
	}

	public void StartCredit() {
		StartCoroutine(StoryRoutine("Credit", Credits, Durations));
	}

	public void Update() {
		if(Input.GetKeyDown(KeyCode.Return)){
			ReturnToMenu();
		}
	}

	/// <summary>
	/// Credits and durations are paired by index, so Durations needs at least as many entries as
	/// Credits. Each step waits for the text's enter, active and exit times combined.
	/// </summary>
	private IEnumerator StoryRoutine(string name, string[] story, float[] duration) {
		int index = 0;
		float waitDuration = 0;
		while (index < story.Length) {
			Vector3 Pos = new Vector3(Screen.width/2f, Screen.height/2f, 0);
			Vector3 WorldPosition = Camera.main.ScreenToWorldPoint(Pos);
			WorldPosition.z = 0;

			_CreditText.ActiveDuration = duration[index];
			_CreditText.transform.position = WorldPosition;
			_CreditText.StartPopUp(story[index]);
			index++;
			waitDuration = _CreditText.EnterDuration + _CreditText.ActiveDuration + _CreditText.ExitDuration;
			yield return new WaitForSeconds(waitDuration);
		}

		
		yield return new WaitForSeconds(1);
		LogoMaxi.DOColor(new Color(LogoMaxi.color.r, LogoMaxi.color.g, LogoMaxi.color.b, 1), 3);

		yield return new WaitForSeconds(LogoDuration);
		// ReturnToMenu runs once this 3-second fade-out tween finishes.
		LogoMaxi.DOColor(new Color(LogoMaxi.color.r, LogoMaxi.color.g, LogoMaxi.color.b, 0), 3).OnComplete(ReturnToMenu);
		
	}

	private void ReturnToMenu() {
		SceneManager.SwitchScene("MenuScene");
	}
}
