// Stands in for Bone2D: an armature's named attachments and its sprite meshes.
using UnityEngine;

namespace Bone2D
{
    public class Armature : MonoBehaviour
    {
        public Material[] materials;

        // The renderer of the descendant so named, or null.
        public Renderer GetAttachmentByName(string name)
        {
            Transform t = Find(transform, name);
            return t ? t.GetComponent<Renderer>() : null;
        }

        // The named attachment now draws with material, which shows texture.
        public void ChangeSpriteMesh(string name, Texture texture, Material material)
        {
            Renderer r = GetAttachmentByName(name);
            if (!r) return;
            material.mainTexture = texture;
            r.sharedMaterial = material;
        }

        static Transform Find(Transform parent, string name)
        {
            foreach (Transform c in parent)
            {
                if (c.name == name) return c;
                Transform f = Find(c, name);
                if (f) return f;
            }
            return null;
        }
    }

    public class SpriteMesh : MonoBehaviour
    {
        public Mesh mesh;
        public Vector2[] uvs;
    }
}
