// Stand-in for the engine's Camera, Canvas, Renderer, MeshRenderer, Material, AudioSource and
// AudioClip: nothing is drawn or played; state is kept for the player to show.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // No projection here: the mouse position (x, y) becomes a ray straight down from high
        // above onto the world point (x, 0, y).
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, 100f, pos.y), new Vector3(0f, -1f, 0f));
    }

    public class Canvas : Behaviour
    {
    }

    public class Material : Object
    {
        public Material()
        {
            name = "Material";
        }

        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        private Material current;
        private bool ownCopy;

        public bool enabled = true;

        // As in the engine, reading gives this renderer its own copy of the material, so a
        // material shared by several renderers is not changed through one of them.
        public Material material
        {
            get
            {
                if (!ownCopy)
                {
                    current = current == null ? new Material() : (Material)current.Copy();
                    ownCopy = true;
                }
                return current;
            }
            set
            {
                current = value;
                ownCopy = false;
            }
        }

        internal override void AfterCopy()
        {
            ownCopy = false;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    // A blank clip with a name.
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        // Prints "sound: <clip name>".
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + (clip == null ? "(no clip)" : clip.name));
        }
    }
}
