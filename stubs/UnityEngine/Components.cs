// Stand-in for Unity (not the engine, no renderer): the camera, meshes, renderers, materials,
// placeholder resources, logging and the small types and attributes that the scripts name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// Orthographic, on a 640x1136 screen whose origin is bottom-left.
    public class Camera : Behaviour
    {
        public const float ScreenWidth = 640f;
        public const float ScreenHeight = 1136f;

        public float orthographicSize { get; set; } = 5f;

        public static Camera main
        {
            // Unity returns the first enabled camera tagged MainCamera, while this stub returns
            // the first camera its runtime lists, whatever its tag.
            get { return Object.FindObjectOfType<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The screen is fixed at 640x1136 here, where Unity uses the real screen size. The
            // screen centre, (320, 568), gives x and y of 0, which is the camera's own position.
            float x = (position.x / ScreenWidth * 2f - 1f) * orthographicSize * ScreenWidth / ScreenHeight;
            float y = (position.y / ScreenHeight * 2f - 1f) * orthographicSize;
            return transform.position + Transform.Rotate(new Vector3(x, y, position.z), transform.WorldAngle);
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public int[] triangles { get; set; } = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer
    {
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; }

        public bool receiveShadows { get; set; }

        public bool useLightProbes { get; set; }

        public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Color GetColor(string name)
        {
            return m_colors.TryGetValue(name, out Color value) ? value : Color.white;
        }

        public void SetColor(string name, Color value)
        {
            m_colors[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // In this stub isPlaying never turns false again, while Unity's goes false once the
            // system stops.
            isPlaying = true;
        }
    }

    public class AudioClip : Object
    {
    }

    /// Art is not here: each path gives one blank placeholder, a material, or a prefab with a
    /// RectTransform sized 100x100 that lies outside the scene.
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> s_loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path)
        {
            return Load<GameObject>(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            // Unity's Resources.Load gives null for a path with no asset. This stub instead makes
            // a fresh asset the first time each path and type is asked for, and caches it.
            if (!s_loaded.TryGetValue((path, typeof(T)), out Object asset))
            {
                if (typeof(T) == typeof(GameObject))
                {
                    var prefab = new GameObject(path, typeof(RectTransform));
                    ((RectTransform)prefab.transform).sizeDelta = new Vector2(100f, 100f);
                    Runtime.s_objects.Remove(prefab);
                    asset = prefab;
                }
                else
                {
                    asset = Activator.CreateInstance<T>();
                }
                asset.name = path;
                s_loaded[(path, typeof(T))] = asset;
            }
            return (T)asset;
        }
    }

    public static class LayerMask
    {
        /// The project's layers: Unity's built-in ones and the game's Obstacle layer.
        private static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Obstacle" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(s_layers, layerName);
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    /// Writes each line to standard output.
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type[] m_types;

        public RequireComponent(params Type[] types)
        {
            m_types = types;
        }
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public abstract class PropertyAttribute : Attribute
    {
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off
    }

    public enum ReflectionProbeUsage
    {
        Off
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene s_active;

        public static Scene GetActiveScene()
        {
            return s_active;
        }

        /// Unloads every object of the scene; the start then builds the scene named here.
        public static void LoadScene(string sceneName)
        {
            Runtime.Unload();
            s_active.name = sceneName;
        }
    }
}
