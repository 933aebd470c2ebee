namespace GALNELOR
{
    /// <summary>A container that Processor attaches to a BaseObject, one per processor class.</summary>
    public interface IProcessor
    {
    }
}
