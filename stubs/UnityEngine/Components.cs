// Stand-in for Unity's built-in components that the scripts use: rendering, 2D physics,
// animation and audio. Audio plays nowhere; Play and PlayOneShot are logged instead.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds
        {
            get { return new Bounds { size = transform.localScale }; }
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // Force mode does nothing here, and an impulse is added straight to velocity as if
            // mass were 1; Unity applies Force over time and divides an impulse by the body's
            // mass.
            if (mode == ForceMode2D.Impulse) velocity += force;
        }
    }

    public sealed class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public sealed class Collision2D
    {
        public readonly GameObject gameObject;

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public sealed class Animation : Behaviour
    {
        public void Play() { }
    }

    public struct AnimatorStateInfo
    {
        public float length;
        public float normalizedTime;
    }

    /// <summary>Plays one one-second clip, counted from the object's start.</summary>
    public sealed class Animator : Behaviour
    {
        readonly float begin = Time.time;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { length = 1, normalizedTime = Time.time - begin };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public void Play()
        {
            Debug.Log("audio: play " + (clip == null ? "nothing" : clip.name) + " at " + volume);
        }

        public void PlayOneShot(AudioClip once)
        {
            Debug.Log("audio: once " + (once == null ? "nothing" : once.name) + " at " + volume);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
