// Stand-in for the Unity engine: rendering, sound, camera, input, JSON and the web request.
// Nothing is drawn or played; each keeps what the game sets on it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    // A named blank placeholder of a size in world units.
    public class Sprite : Object
    {
        public Vector2 size;

        public Sprite(string name, float width = 1, float height = 1)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            // The property name is ignored and the offset always lands in mainTextureOffset,
            // unlike Unity, which sets the named texture property.
            mainTextureOffset = offset;
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material own;

        public Material material
        {
            get { return own ?? (own = new Material()); }
            set { own = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public Bounds bounds
        {
            get
            {
                Vector2 s = sprite != null ? sprite.size : Vector2.zero;
                Vector3 scale = transform.localScale;
                // The box is centred on the transform's position and ignores rotation and the
                // sprite's pivot, unlike Unity's world-space bounds.
                return new Bounds { center = transform.position, size = new Vector3(s.x * Math.Abs(scale.x), s.y * Math.Abs(scale.y), 0) };
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Canvas : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true until Stop, unlike Unity, where it turns false once the clip
            // ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                // The Camera component's enabled flag is not checked, unlike Unity, which returns
                // the first enabled camera tagged MainCamera.
                foreach (GameObject go in Engine.objects)
                    if (go.inScene && go.activeInHierarchy && !go.destroyed && go.tag == "MainCamera" && go.GetComponent<Camera>() != null)
                        return go.GetComponent<Camera>();
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((position.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, position.z - c.z);
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        A = 97
    }

    // Fed by the host for each frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static HashSet<string> keys = new HashSet<string>();

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }

        public static bool GetKey(string name)
        {
            return keys.Contains(name.ToLowerInvariant());
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key.ToString().ToLowerInvariant());
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            down[button] = pressed && !held[button];
            up[button] = !pressed && held[button];
            held[button] = pressed;
        }

        public static void HoldKey(string name)
        {
            keys.Add(name.ToLowerInvariant());
        }

        internal static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
            keys.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            Array.Clear(held);
            mousePosition = Vector3.zero;
        }
    }

    // Unity's serializer: public fields only.
    public static class JsonUtility
    {
        /// <summary>
        /// Public properties with a setter are serialized too, which Unity's JsonUtility never
        /// does.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            IgnoreReadOnlyProperties = true,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    // The real request, made at once: it is done before the first yield.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(7) };
        public string text = string.Empty;
        public string error;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null ? client.GetAsync(url).Result
                    : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
        }
    }
}
