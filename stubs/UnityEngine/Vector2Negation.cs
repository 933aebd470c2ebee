// Stand-in for Unity's Vector2 negation (-v), which the Vector2 of Math.cs does not declare.
namespace UnityEngine
{
    public static class Vector2Negation
    {
        extension(Vector2)
        {
            public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        }
    }
}
