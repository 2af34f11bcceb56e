// Stand-in for the Unity engine (no registry serves it): sprites, renderers, materials and the
// animator switch. Nothing is drawn; the host prints what they hold.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder picture named after what it shows.</summary>
    public class Sprite
    {
        public string name;

        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Material
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => _floats[name] = value;

        public float GetFloat(string name) => _floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class Renderer : Behaviour
    {
        public Material[] materials = { new Material() };
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
    }
}
