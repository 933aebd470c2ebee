/// <summary>
/// One exported map entry: id, local position, scale and quaternion rotation components.
/// </summary>
public class LevelItem
{
    public int id;// 主id
    public float px; // 位置
    public float py;
    public float pz;
    public float s_x; // 缩放
    public float s_y;
    public float s_z;
    public float r_x; // 旋转
    public float r_y;
    public float r_z;
    public float r_w;
}
