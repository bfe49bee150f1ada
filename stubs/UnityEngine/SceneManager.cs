// Stand-in for the Unity engine: scenes. A level's scene is the data file
// Resources/scenes/<name>.json naming the components of its root objects, e.g.
// {"objects":[{"name":"Game","components":["GameControl"],"fields":{"m_id":1}}]};
// the components are blank placeholders (see Serializer) but for the optional "fields", serialized
// field values set on each component of the object (its Transform's m_localPosition too).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int m_handle;

        public string name { get; internal set; }

        /// <summary>
        /// 0 for the scene the program starts in; a scene file's place among the sorted scene files, from 1.
        /// </summary>
        public int buildIndex { get; internal set; }

        /// <summary>
        /// The objects of this scene without a parent, in the order they came.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            var handle = m_handle;
            return Frames.s_objects.Where(go => go.transform.m_parent is null && go.m_scene == handle).ToArray();
        }
    }

    public static class SceneManager
    {
        internal const int DontDestroyOnLoadHandle = -1;

        private static readonly Scene s_first = new Scene { name = "Main", buildIndex = 0 };
        private static readonly List<(string, AsyncOperation)> s_loads = new List<(string, AsyncOperation)>();
        private static Scene s_active = s_first;
        private static int s_handles;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene()
        {
            return s_active;
        }

        /// <summary>
        /// The scene replaces the active one at the start of the next frame; null (and an error
        /// logged) when there is no such scene, as in the engine.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!File.Exists(ScenePath(sceneName)))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no " + ScenePath(sceneName));
                return null;
            }
            var operation = new AsyncOperation();
            s_loads.Add((sceneName, operation));
            return operation;
        }

        internal static void Update()
        {
            var loads = s_loads.ToArray();
            s_loads.Clear();
            foreach (var (sceneName, operation) in loads)
            {
                Load(sceneName);
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        internal static void Reset()
        {
            s_loads.Clear();
            s_active = s_first;
            activeSceneChanged = null;
        }

        private static string ScenePath(string sceneName)
        {
            return Resources.FilePath("scenes/" + sceneName) + ".json";
        }

        private static void Load(string sceneName)
        {
            var old = s_active;
            foreach (var go in Frames.s_objects.ToArray())
            {
                if (go.transform.m_parent is null && go.m_scene == old.m_handle)
                {
                    go.Kill();
                }
            }

            var names = Directory.GetFiles(Path.GetDirectoryName(ScenePath(sceneName)), "*.json")
                .Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal).ToList();
            s_active = new Scene { name = sceneName, buildIndex = names.IndexOf(sceneName) + 1, m_handle = ++s_handles };

            var roots = new List<GameObject>();
            using (var doc = JsonDocument.Parse(File.ReadAllText(ScenePath(sceneName))))
            {
                foreach (var obj in doc.RootElement.GetProperty("objects").EnumerateArray())
                {
                    var types = obj.GetProperty("components").EnumerateArray().Select(c => FindType(c.GetString())).Where(t => t != null);
                    var root = Serializer.Build(obj.GetProperty("name").GetString(), types, null);
                    JsonElement fields;
                    if (obj.TryGetProperty("fields", out fields))
                    {
                        foreach (var component in root.m_components)
                        {
                            Serializer.Fill(component, fields, root);
                        }
                    }
                    roots.Add(root);
                }
            }
            foreach (var root in roots)
            {
                root.Activate();
            }
            activeSceneChanged?.Invoke(old, s_active);
        }

        private static Type FindType(string fullName)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                Debug.LogError("Scene component type not found: " + fullName);
            }
            return type;
        }
    }
}
