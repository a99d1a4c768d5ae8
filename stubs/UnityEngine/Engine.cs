// Stand-in for Unity (not Unity's code): input, physics, cameras, assets, files and the IMGUI calls
// that src/ makes. Nothing is rendered; the player prints the state instead.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class Time
    {
        /// <summary>
        /// A fixed sixtieth of a second every frame; Unity measures how long the last frame took.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>The project's src/ folder plays Unity's Assets folder.</summary>
        public static string dataPath
        {
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Resources"))) dir = dir.Parent;
                return Path.Combine(dir.FullName, "src");
            }
        }

        /// <summary>UNITY_PERSISTENT_DATA_PATH points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ??
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sukupuu");
                Directory.CreateDirectory(path);
                return path.TrimEnd('/');
            }
        }

        /// <summary>
        /// Always LinuxPlayer, whatever system runs it.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Only records the exit code, which Program.Main checks before reading the next command;
        /// Unity closes the player.
        /// </summary>
        public static void Quit(int exitCode) => Host.quitCode = exitCode;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum KeyCode { LeftControl }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>The player sets the input of a frame and clears it after.</summary>
    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        internal static HashSet<int> mouseButtons = new HashSet<int>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => mouseButtons.Contains(button);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// An axis not set this frame reads 0; Unity throws for a name not set up in its input
        /// settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        internal static void Clear()
        {
            touches.Clear();
            mouseButtons.Clear();
            keys.Clear();
            axes.Clear();
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class Font : Object
    {
        public Material material;
        public Font(string name) { this.name = name; material = new Material(name); }

        /// <summary>The families that fontconfig lists on this machine.</summary>
        public static string[] GetOSInstalledFontNames()
        {
            var info = new ProcessStartInfo("fc-list", ": family") { RedirectStandardOutput = true };
            using Process p = Process.Start(info);
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Split('\n', StringSplitOptions.RemoveEmptyEntries)
                .Select(l => l.Split(',')[0].Trim()).Distinct().OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// The size is ignored, and a Font comes back even for a name no installed font has.
        /// </summary>
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname);
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector3[] normals;
        public Vector2[] uv;
        public int[] triangles;
        /// <summary>
        /// The arrays are held as given, so writing into one that was read changes the mesh;
        /// Unity's properties return copies, and empty arrays after Clear.
        /// </summary>
        public void Clear() { vertices = null; normals = null; uv = null; triangles = null; }
        /// <summary>
        /// Does nothing; Unity computes the bounds from the vertices.
        /// </summary>
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field, so renderers given one material share it and a color change shows on
        /// each; Unity's material property first gives the renderer its own copy.
        /// </summary>
        public Material material;
        public bool enabled = true;
        internal override string State() =>
            $"{GetType().Name} {material?.name ?? "none"} {material?.color} enabled={enabled}";
    }

    public class MeshRenderer : Renderer { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class TextMesh : Component
    {
        public string text;
        public TextAnchor anchor;
        public float characterSize = 1;
        public Color color = Color.white;
        public Font font;
        public int fontSize;
        internal override string State() => $"TextMesh \"{text?.Replace("\n", "\\n")}\" {color} font={font?.name ?? "none"}";
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    /// <summary>A box of this size around the object's origin, in its own axes.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider's box that the ray passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            hit.distance = float.MaxValue;
            foreach (Collider c in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider>())
            {
                Vector3 s = c.transform.lossyScale;
                if (s.x == 0 || s.y == 0 || s.z == 0) continue;
                Vector3 o = c.transform.InverseTransformPoint(ray.origin);
                Vector3 d = c.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
                float near = 0, far = float.MaxValue;
                float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, ha = { c.size.x / 2, c.size.y / 2, c.size.z / 2 };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(da[i]) < 1e-9f)
                    {
                        if (Math.Abs(oa[i]) > ha[i]) far = -1;
                        continue;
                    }
                    float t1 = (-ha[i] - oa[i]) / da[i], t2 = (ha[i] - oa[i]) / da[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hit.distance)
                {
                    hit.collider = c;
                    hit.distance = near;
                }
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public const int Width = 1280, Height = 800;
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Screen offset from the centre per unit of depth (perspective) or per world unit.</summary>
        float Unit => orthographic ? orthographicSize / (Height / 2f) : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / (Height / 2f);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float sx = (p.x - Width / 2f) * Unit, sy = (p.y - Height / 2f) * Unit;
            Vector3 local = orthographic ? new Vector3(sx, sy, p.z) : new Vector3(sx * p.z, sy * p.z, p.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>
        /// The perspective ray starts at the camera's position; Unity's starts on the near clipping
        /// plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, orthographic ? 0 : 1));
            return orthographic ? new Ray(near, transform.forward) : new Ray(transform.position, near - transform.position);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float depth = orthographic ? 1 : local.z;
            return new Vector3(Width / 2f + local.x / depth / Unit, Height / 2f + local.y / depth / Unit, local.z);
        }

        internal override string State() =>
            $"Camera orthographic={orthographic} size={orthographicSize:0.##} fov={fieldOfView:0.##} rotation={transform.rotation.eulerAngles}";
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The asset of that name from Resources/ under dataPath, the same object on every call.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (path == null) return null;
            string key = typeof(T).Name + "/" + path;
            if (loaded.TryGetValue(key, out Object asset)) return (T)asset;
            string file = Directory.EnumerateFiles(Path.Combine(Application.dataPath, "Resources"), path + ".*")
                .FirstOrDefault(f => typeof(T) == typeof(Material) ? f.EndsWith(".mat") : f.EndsWith(".ttf") || f.EndsWith(".otf"));
            if (file == null) return null;
            if (typeof(T) == typeof(Font))
                asset = new Font(path);
            else
            {
                // The file is read as whitespace-separated numbers, taken as red, green, blue and
                // alpha when there are exactly four, else white; Unity's material assets use its
                // serialized format instead.
                float[] c = File.ReadAllText(file).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                    .Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                asset = new Material(path) { color = c.Length == 4 ? new Color(c[0], c[1], c[2], c[3]) : Color.white };
            }
            return (T)(loaded[key] = asset);
        }
    }

    /// <summary>A request that completes when it is made: file:// reads the local file, http(s) is fetched.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        public byte[] bytes = new byte[0];
        public string error;
        public bool isDone = true;
        public int bytesDownloaded => bytes.Length;
        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        /// <summary>
        /// The request completes inside the constructor, blocking until read, so isDone is true at
        /// once; Unity's request runs in the background.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    string path = url.Substring("file://".Length);
                    while (path.StartsWith("//")) path = path.Substring(1);
                    bytes = File.ReadAllBytes(path);
                }
                else
                {
                    HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>Releases the answer; its bytes are gone after this.</summary>
        public void Dispose() => bytes = null;
    }

    public class GUISkin
    {
        public Font font;
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
    }

    /// <summary>A button reports the press that the player's gui command gives in this frame.</summary>
    public static class GUILayout
    {
        internal static string pressed;
        /// <summary>
        /// The position comes back unchanged and nothing is drawn.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;
        public static void EndScrollView() { }
        public static bool Button(string text) => text == pressed;
    }
}
