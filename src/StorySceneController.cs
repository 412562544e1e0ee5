/*
 * Picks which story to play when the scene starts, and switches scene when that story completes.
 * The opening leads to GameScene, and either ending leads to CreditScene.
 */
using UnityEngine;

public class StorySceneController : MonoBehaviour
{

    public StoryController StoryController;
    public string Story;
	void Start()
    {
        // An empty Story falls back to the ending stored by StoryProgression, such as TRUE_ENDING.
        if (Story == string.Empty)
        {
            Story = PlayerPrefs.GetString("Ending");
        }
        // Subscribed before starting, because an empty opening raises its completion event during
        // the start call itself.
        EventManager.Instance.AddListener<StoryCompletedEvent>(StoryComplete);
        if (Story == "OPENING")
        {
            StoryController.StartOpening();
        }
        else if (Story == "TRUE_ENDING")
        {
            StoryController.StartTrueEnding();
        }
        else if (Story == "BAD_ENDING")
        {
            StoryController.StartBadEnding();
        }

        if (SoundManager.IsBackgroundMusicPlaying())
        {
            SoundManager.FadeBackgroundMusicOut(1f);
        }
    }

    private void StoryComplete(StoryCompletedEvent e)
    {
        if (e.Story == "Opening")
        {
			SceneManager.SwitchScene("GameScene");
        }
        else if (e.Story == "TrueEnding")
        {
            SceneManager.SwitchScene("CreditScene");
        }
        else if (e.Story == "BadEnding")
        {
            SceneManager.SwitchScene("CreditScene");
        }

    }
}
