/// <summary>
/// One saved drop-out entry: an id plus local position, scale and quaternion rotation components.
/// </summary>
public class DropOutItem
{
    public int id;// 主id
    public float px; // 位置
    public float py;
    public float pz;
    public float sx; // 缩放
    public float sy;
    public float sz;
    public float rx; // 旋转
    public float ry;
    public float rz;
    public float rw;
}
