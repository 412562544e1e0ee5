/// <summary>
/// Record of a world object by name, kept by ObjectManager.
/// </summary>
[System.Serializable]
public class ObjectModel
{
    public string Name;
}
