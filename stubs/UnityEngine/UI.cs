// Stand-in for the Unity engine (UnityEngine.UI and media components): they hold the state the
// game sets; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn { get; set; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Declared for the namespace the options script names.</summary>
    public interface ILocalUser { }
}

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : MonoBehaviour
    {
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public struct AnimatorStateInfo { }

    public class ScriptableObject : Object { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>One state that ends after its length, then calls OnStateExit of its behaviours.</summary>
    public class Animator : MonoBehaviour
    {
        public float stateLength = 1f;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        float m_Elapsed;
        bool m_Exited;

        internal void Step()
        {
            if (m_Exited) return;
            m_Elapsed += Time.deltaTime;
            if (m_Elapsed < stateLength) return;
            m_Exited = true;
            foreach (StateMachineBehaviour b in behaviours.ToArray()) b.OnStateExit(this, new AnimatorStateInfo(), 0);
        }
    }
}
