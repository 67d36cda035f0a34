// Stand-in for the Unity engine's camera, sound and effects. Nothing is drawn or heard: the
// orthographic camera maps screen pixels to the world, sounds play for their clip's length, and
// particle systems keep whether they play and animations do nothing.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 4;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera mainCamera
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        private Vector3 Size
        {
            get { return new Vector3(orthographicSize * 2 * Screen.width / Screen.height, orthographicSize * 2, 1); }
        }

        /// <summary>Screen pixels, with z the distance in front of the camera, to world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width - 0.5f) * Size.x, c.y + (position.y / Screen.height - 0.5f) * Size.y, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) / Size.x + 0.5f) * Screen.width, ((position.y - c.y) / Size.y + 0.5f) * Screen.height, position.z - c.z);
        }
    }

    /// <summary>A blank clip: no samples, only a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        private float _end;

        public bool isPlaying
        {
            get { return Time.realtimeSinceStartup < _end; }
        }

        public void Play()
        {
            _end = Time.realtimeSinceStartup + clip.length;
        }

        public void Stop()
        {
            _end = 0;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation : Component
    {
        /// <summary>Nothing is drawn, so there are no frames to run.</summary>
        public void Play()
        {
        }
    }
}
