using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Remembers objects by name across scene loads; it is created on first use and never destroyed
/// by a load.
/// </summary>
public class ObjectManager : MonoBehaviour
{
    private static ObjectManager _Instance;
    private List<ObjectModel> _Objects = new List<ObjectModel>();

    public static ObjectManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<ObjectManager>();
                if (_Instance == null)
                    _Instance = new GameObject("ObjectManager").AddComponent<ObjectManager>();
            }
            return _Instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Returns null when no object has that name.
    /// </summary>
    public ObjectModel GetByName(string name)
    {
        return _Objects.Find(x => x.Name == name);
    }

    public void Add(ObjectModel objectModel)
    {
        _Objects.Add(objectModel);
    }
}
