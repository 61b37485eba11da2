// Stand-in for the Unity engine: camera, renderers, audio, UI, assertions and editor attributes;
// nothing is drawn or heard.
using System;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera five units high each side of its centre on a 1600 by 900 screen.
    /// </summary>
    public class Camera : Behaviour
    {
        const float size = 5f, width = 1600f, height = 900f;

        /// <summary>
        /// Unlike Unity's Camera.main, which returns the first enabled Camera tagged MainCamera,
        /// this stub ignores the Camera's enabled flag and checks only that the tagged object is
        /// active.
        /// </summary>
        public static Camera main => PlayerLoop.objects.Find(go => go.tag == "MainCamera" && go.activeInHierarchy)?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var center = transform.position;
            return new Vector3(center.x + (position.x / width - .5f) * 2f * size * width / height, center.y + (position.y / height - .5f) * 2f * size, center.z + position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) => ScreenToWorldPoint(new Vector3(position.x * width, position.y * height, position.z));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var center = transform.position;
            return new Vector3((position.x - center.x) * height / (2f * size) + width / 2f, (position.y - center.y) * height / (2f * size) + height / 2f, position.z - center.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Nothing is animated here, so the parameter has no effect.
        /// </summary>
        public void SetBool(string name, bool value)
        {
        }
    }

    public class LineRenderer : Component
    {
        /// <summary>
        /// Holds a fixed two points and has no positionCount, unlike Unity's LineRenderer, whose
        /// number of points is set through positionCount.
        /// </summary>
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays until stopped: no clip here has a length.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1f;
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsNotNull(Object value)
        {
            if (!value)
            {
                throw new InvalidOperationException("Assertion failure. Value was Null");
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
