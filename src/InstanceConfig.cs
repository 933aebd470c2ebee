/// <summary>
/// Plain data holder pairing a scene model with an instance type, a parameter string and a
/// description.
/// </summary>
public class InstanceConfig
{
    //地图配置
    public SceneModel sceneModel;

    //副本类型
    public InstanceType eType;

    //副本参数
    public string strParam = string.Empty;

    //描述
    public string strDetail = string.Empty;
}
