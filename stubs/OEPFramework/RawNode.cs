// Stand-in for OEPFramework (a library no registry serves): read access to a config's JSON.
using System;
using System.Linq;
using System.Text.Json;

namespace OEPFramework {
    /// <summary>
    /// A node of a config. A getter whose key is absent returns its default (null, 0); GetNode
    /// returns null and the array getters an empty array.
    /// </summary>
    public class RawNode {
        private readonly JsonElement m_element;

        private RawNode(JsonElement element) { m_element = element; }

        public static RawNode Parse(string json) {
            return new RawNode(JsonSerializer.Deserialize<JsonElement>(json));
        }

        public bool CheckKey(string key) {
            JsonElement value;
            return m_element.TryGetProperty(key, out value);
        }

        public string GetString(string key, string def = null) {
            JsonElement value;
            return m_element.TryGetProperty(key, out value) ? value.GetString() : def;
        }

        public int GetInt(string key, int def = 0) {
            JsonElement value;
            return m_element.TryGetProperty(key, out value) ? value.GetInt32() : def;
        }

        public bool GetBool(string key, bool def = false) {
            JsonElement value;
            return m_element.TryGetProperty(key, out value) ? value.GetBoolean() : def;
        }

        public float GetFloat(string key, float def = 0f) {
            JsonElement value;
            return m_element.TryGetProperty(key, out value) ? value.GetSingle() : def;
        }

        public RawNode GetNode(string key) {
            JsonElement value;
            return m_element.TryGetProperty(key, out value) ? new RawNode(value) : null;
        }

        public T[] GetArray<T>(string key, Func<RawNode, T> factory) {
            JsonElement value;
            if (!m_element.TryGetProperty(key, out value)) { return new T[0]; }
            return value.EnumerateArray().Select(e => factory(new RawNode(e))).ToArray();
        }

        public int[] GetIntArray(string key) {
            return GetArray(key, n => n.m_element.GetInt32());
        }

        public string[] GetStringArray(string key) {
            return GetArray(key, n => n.m_element.GetString());
        }
    }
}
