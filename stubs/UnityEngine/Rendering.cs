// Stand-in for Unity's renderers, materials, textures and particle systems: they hold their state; nothing is drawn.

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        public int renderQueue;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;

        public void SetColor(string name, Color color) { }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public Material sharedMaterial = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }
}
