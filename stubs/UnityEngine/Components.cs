// Stand-in for Unity's engine (UnityEngine): the built-in components and assets that the scripts use.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // A force acts for one physics step of 0.02 s on a body of mass 1.
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        internal Collision2D(Transform other) { transform = other; }

        // The other object in the contact.
        public Transform transform { get; }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
        public Material material = new Material();

        internal override void OnCloned() => material = new Material { color = material.color };
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object { }

    public class AudioListener : Component
    {
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Only logs the clip name, and only above zero listener volume; Unity plays the clip
        /// instead.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (AudioListener.volume > 0)
                Debug.Log("Sound: " + clip.name);
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Fixed, settable sizes in this stub; in Unity these are read-only and follow the render
        /// target.
        /// </summary>
        public int pixelWidth = 1080, pixelHeight = 1920;

        public static Camera main => Engine.Live().Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Orthographic: the camera's position is the screen's centre.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = pixelHeight / (2 * orthographicSize);
            Vector3 offset = (position - transform.position) * pixelsPerUnit;
            return new Vector3(pixelWidth / 2f + offset.x, pixelHeight / 2f + offset.y, position.z - transform.position.z);
        }
    }
}
