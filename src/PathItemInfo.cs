/// <summary>
/// One path point, holding the three coordinates of a local position.
/// </summary>
public class PathItemInfo
{
    public float px;
    public float py;
    public float pz;
}
