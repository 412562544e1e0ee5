/*
 * Tracks story items switched on and off through ItemEvent and decides the ending. While any story
 * item is active, a final-item event falls through to the story-item lookup instead. Once none are
 * active, each final-item event plays a memory and counts toward NeedFinal. It then either turns
 * on a batch of random items or, at the last step, stores the ending and loads the epilogue. Flag
 * items only ever become activated, and they decide which ending is stored.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoryProgression : MonoBehaviour
{
	[System.Serializable]
	public class StoryItem
	{
		public string Item;
		public GhostLocation Location;
		public bool Activated = false;
	}

	[Header("Progression")]
	public StoryItem[] StoryItems;
	public StoryItem FinalItem;
	public int NeedFinal;
	public int CurrentFinal;
	[Header("Event Flags")]
	public StoryItem[] FlagItems;

	public float Progression
	{
		get
		{
			int itemNotActivated = 0;
			foreach (var item in StoryItems)
			{
				if (!item.Activated)
				{
					itemNotActivated += 1;
				}
			}
			var finalItem = CurrentFinal != NeedFinal ? 0f : 1f;
			// Counts inactive items, plus one when all finals are done, over Length + 1; for
			// example, 4 items with 1 active and finals unfinished give (3 + 0) / 5 = 0.6.
			return (itemNotActivated + finalItem) / (StoryItems.Length + 1f);
		}
	}
	public GhostLocation[] ActiveLocations
	{
		get
		{
			List<GhostLocation> activeLocations = new List<GhostLocation>();
			foreach (var item in StoryItems)
			{
				if (item.Activated)
				{
					activeLocations.Add(item.Location);
				}
			}
			return activeLocations.ToArray();
		}
	}
	public bool IsObjectiveFinished
	{
		get
		{
			foreach (var storyItem in StoryItems)
			{
				if (storyItem.Activated)
					return false;
			}
			// True only when no story item is active; an empty StoryItems array counts as
			// finished.
			return true;
		}
	}
	// Use this for initialization
	void Start()
	{
		EventManager.Instance.AddListener<ItemEvent>(OnItemEvent);
	}

	private void OnDestroy()
	{
		if (EventManager.Instance)
		{
			EventManager.Instance.RemoveListener<ItemEvent>(OnItemEvent);
		}
	}

	private void OnItemEvent(ItemEvent ev)
	{
		if (IsObjectiveFinished && ev.Name.Equals(FinalItem.Item))
		{
			// Uses the count before incrementing, so memories play as 0, 1, 2 and so on.
			EventManager.Instance.TriggerEvent(new MemoryEvent(CurrentFinal));
			CurrentFinal += 1;
			if (CurrentFinal >= NeedFinal)
			{
				bool isTrueEnding = true;
				// An empty FlagItems array gives the true ending.
				foreach (var flagItem in FlagItems)
				{
					if (!flagItem.Activated)
					{
						isTrueEnding = false;
						break;
					}
				}
				AudioManager.Instance.Play("Engine Starter Finish");
				// StorySceneController reads this key to choose which ending to play.
				PlayerPrefs.SetString("Ending", isTrueEnding ? "TRUE_ENDING" : "BAD_ENDING");
				SceneManager.SwitchScene("EpilogueScene");
			}
			else if(CurrentFinal < ItemManager.Instance.RandomItemsNum.Count)
			{
				// RandomItemsNum holds how many random items to switch on at each final step.
				int limit = ItemManager.Instance.RandomItemsNum[CurrentFinal];
				List<ItemManager.ItemStateModel> randomItem = ItemManager.Instance.RandomItems;
				List<ItemManager.ItemStateModel> on = randomItem.Shuffle().Take(limit).ToList();
				foreach(var item in on)
				{
					item.TItem.SetOn(true);
				}
			}
		}
		else
		{
			var item = StoryItems.Where(x => x.Item.Equals(ev.Name));
			if (item.Count() > 0)
			{
				Debug.Log("Story progression of " + ev.Name + ", is :" + ev.IsOn);
				var storyItem = item.First();
				// Only the first item with the exact name changes, and IsOn can switch it either
				// way.
				storyItem.Activated = ev.IsOn;
				ActiveNum = 0;
				foreach (var x in StoryItems)
				{
					if (x.Activated)
					{
						ActiveNum++;
					}
				}
				Debug.Log("num :" + ActiveNum + " == " + StoryItems.Length);
				// When every story item is on, the one just switched on is switched off again, so
				// the player can never have all of them on at once.
				if (ActiveNum == StoryItems.Length)
				{
					ResetAllStoryItem(storyItem.Item);
				}
			}
			else
			{
				item = FlagItems.Where(x => x.Item.Equals(ev.Name));
				if (item.Count() > 0)
				{
					var storyItem = item.First();
					// Flag items are only ever set to true, whatever IsOn says.
					storyItem.Activated = true;
				}
			}
		}
	}

	/// <summary>
	/// Count of active story items, refreshed only when a story-item event arrives;
	/// StoryTurnOffEverything reads it.
	/// </summary>
	public int ActiveNum;
	private void ResetAllStoryItem(string exception)
	{
		foreach (var storyItem in StoryItems)
		{
			storyItem.Activated = !storyItem.Item.Equals(exception);
		}
		EventManager.Instance.TriggerEvent(new ItemResetEvent(exception));
	}

}
