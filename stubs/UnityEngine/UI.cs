// Stand-in of the engine (not the engine): scenes, interface components, pointer events and text.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>Each load makes a new scene: two loads of one index compare unequal.</summary>
    public struct Scene
    {
        internal int handle;

        public int buildIndex { get; internal set; }

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object other) => other is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingLoad = sceneBuildIndex;

        public static Scene GetActiveScene() => Engine.activeScene;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        public float minValue;
        public float maxValue = 1;
        float m_Value;

        /// <summary>
        /// Setting value here only clamps and stores it, while Unity's Slider also raises
        /// onValueChanged, which this stub does not have.
        /// </summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01((value - minValue) / (maxValue - minValue)) * (maxValue - minValue) + minValue; }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// This stub carries no data, unlike Unity's PointerEventData, which holds the pointer position
    /// and button.
    /// </summary>
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }
}
