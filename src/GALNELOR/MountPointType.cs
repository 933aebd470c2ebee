namespace GALNELOR
{
    /// <summary>The mount points of a model; MountPoint.GetMountPointName gives the node name.</summary>
    public enum MountPointType
    {
        Transform,
        Head,
        Center,
        Positive,
        Opposite,
        NoFlip,
    }
}
