// Stand-in for the Unity packages the scripts use: Unity UI, UnityEvents, the audio mixer, scene
// management, URP's 2D light, Cinemachine, the A* pathfinding package and TextMeshPro. Each keeps the
// state its screen would show, with the members the scripts call; nothing is drawn, heard or searched.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float current;
        public float maxValue = 1;

        /// <summary>Kept between 0 and maxValue.</summary>
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }

        public float normalizedValue => maxValue == 0 ? 0 : value / maxValue;
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var listener in listeners)
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the values of its exposed parameters; mixes nothing.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed;

        /// <summary>Host side: the exposed parameters, at 0 dB.</summary>
        public AudioMixer(params string[] exposedParameters) => exposed = exposedParameters.ToDictionary(p => p, p => 0f);

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name))
            {
                return false;
            }
            exposed[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scene is loaded at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float pointLightOuterRadius;
    }
}

namespace Cinemachine
{
    /// <summary>The camera's pipeline stages, such as its noise, live on a hidden child, out of the scene.</summary>
    public class CinemachineVirtualCamera : Behaviour
    {
        readonly GameObject pipeline = GameObject.Prefab("cm");

        /// <summary>Host side, as the camera's settings would add it.</summary>
        public T AddCinemachineComponent<T>() where T : Component, new() => pipeline.AddComponent<T>();

        public T GetCinemachineComponent<T>() where T : Component => pipeline.GetComponent<T>();
    }

    public class CinemachineBasicMultiChannelPerlin : Component
    {
        public float m_AmplitudeGain;
    }
}

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath;
        public bool error;
    }

    /// <summary>Hands back the straight segment from start to end: the scripts only repath while nothing stands between.</summary>
    public class Seeker : Component
    {
        public bool drawGizmos;

        public void StartPath(Vector3 start, Vector3 end, OnPathDelegate callback) =>
            callback(new Path { vectorPath = new List<Vector3> { start, end } });
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }

    public class TMP_Dropdown : Component
    {
        public int value;
    }
}
