/// <summary>
/// Holds the gesture kinds an item can ask for before it is clicked.
/// </summary>
public class LineTester
{
    public enum LineType { none, line, halfcircle, fullcircle }
}
