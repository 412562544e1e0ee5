using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items that StoryProgression switches on at random after each use of the final item:
/// RandomItemsNum[i] of RandomItems after the i-th use.
/// </summary>
public class ItemManager : MonoBehaviour
{
    [System.Serializable]
    public class ItemStateModel
    {
        public Item TItem;
    }

    private static ItemManager _Instance;
    public List<int> RandomItemsNum = new List<int>();
    public List<ItemStateModel> RandomItems = new List<ItemStateModel>();

    public static ItemManager Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType<ItemManager>();
            return _Instance;
        }
    }
}
