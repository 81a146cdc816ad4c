// Stand-in for Unity's built-in components and assets: the orthographic Camera, SpriteRenderer,
// Sprite, Material, AudioClip, CanvasGroup, ParticleSystem, the 3D pieces the hoop's net uses,
// and Gizmos (which draws nothing).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth;
        public float orthographicSize = 5;
        public Color backgroundColor;

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        public static Camera[] allCameras
        {
            get { return Engine.Hierarchy().SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray(); }
        }

        /// <summary>
        /// The result's z is p.z itself here. Unity treats p.z as the distance in front of the
        /// camera, so for a camera at z -10 with p.z 10, this gives 10 where Unity gives 0.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f,
                (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = new Vector2(1, 1);
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class CapsuleCollider : Component { }

    public class Cloth : Component
    {
        public CapsuleCollider[] capsuleColliders = new CapsuleCollider[0];
    }

    public class HingeJoint2D : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;

        /// <summary>
        /// Play does nothing here, unlike Unity, which starts emitting particles.
        /// </summary>
        public void Play(bool withChildren = true) { }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.U2D
{
}
