// Stand-in for Unity (not Unity's code): the scene's objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only a null reference tests false here, whereas Unity also gives false for an object
        /// that has been destroyed.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        /// <summary>Copies a GameObject with its children and components, or the GameObject of a component.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                foreach (FieldInfo f in Host.Fields(c.GetType()))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
            return (T)map[original];
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        /// <summary>
        /// Of the listed types only RectTransform has an effect, choosing the kind of transform;
        /// Unity also adds a component for each other type in the list.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }
        public T GetComponentInChildren<T>()
        {
            // The object itself is searched even when inactive, while Unity's default search skips
            // components on inactive objects.
            if (GetComponent<T>() is T found) return found;
            foreach (Transform child in transform.children)
                if (child.gameObject.activeInHierarchy && child.gameObject.GetComponentInChildren<T>() is T deeper) return deeper;
            return default;
        }

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Any tag, defined or not, gives null or an empty array here; Unity throws when the tag is
        /// not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        /// <summary>
        /// Every primitive gets an empty mesh and a plain box collider (1 by 2 by 1 for cylinder
        /// and capsule); Unity gives each type its own mesh and a collider of its shape.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>().material = new Material("Default-Material");
            go.AddComponent<Collider>().size = type == PrimitiveType.Cylinder || type == PrimitiveType.Capsule
                ? new Vector3(1, 2, 1) : new Vector3(1, 1, 1);
            return go;
        }

        internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parentTransform = parent;
            // The copy at the scene's root keeps the original's place in the world.
            copy.transform.localPosition = parent == null ? source.transform.position : source.transform.localPosition;
            copy.transform.localRotation = parent == null ? source.transform.rotation : source.transform.localRotation;
            copy.transform.localScale = parent == null ? source.transform.lossyScale : source.transform.localScale;
            if (source.transform is RectTransform rt) ((RectTransform)copy.transform).sizeDelta = rt.sizeDelta;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach(c.Clone());
            foreach (Transform child in source.transform.children.ToList())
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        /// <summary>
        /// Every field, private ones included, is copied as is, so lists and arrays stay shared
        /// with the original; Unity copies serialized fields only and gives the copy its own lists.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
        /// <summary>What the player's show command prints of this component.</summary>
        internal virtual string State() => GetType().Name;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal bool done;
        internal int frame = Host.frameCount;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.started = false;
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Host.Start(new Coroutine { owner = this, routine = routine });

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Host.Start(new Coroutine { owner = this, methodName = methodName, routine = (IEnumerator)m.Invoke(this, new[] { value }) });
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Host.coroutines.Where(c => c.owner == this && c.methodName == methodName))
                c.done = true;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform0;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        internal Transform parentTransform
        {
            get => parentTransform0;
            set
            {
                parentTransform0?.children.Remove(this);
                parentTransform0 = value;
                value?.children.Add(this);
            }
        }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                parentTransform = value;
                position = p;
                rotation = r;
                Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
                localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
        }

        public void SetParent(Transform p) => parent = p;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set { if (value.magnitude > 0) rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? local : parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void Translate(float x, float y, float z) => Translate(x, y, z, this);
        public void Translate(float x, float y, float z, Transform relativeTo) =>
            position += (relativeTo == null ? Quaternion.identity : relativeTo.rotation) * new Vector3(x, y, z);

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        /// <summary>
        /// The rect is centred as if the pivot were in the middle, and its size is sizeDelta alone;
        /// in Unity it follows the pivot, and stretched anchors add the parent's size.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    /// <summary>
    /// The host's part of Unity: the scene's objects, the messages and coroutines of each frame.
    /// </summary>
    internal static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int? quitCode;
        internal static int frameCount;

        internal static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            quitCode = null;
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>Runs the body up to its first yield.</summary>
        internal static Coroutine Start(Coroutine c)
        {
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>
        /// routine.Current is never looked at, so every yield, a WaitForSeconds or a nested routine
        /// alike, resumes one frame later; Unity waits for the time or for the nested routine to
        /// end.
        /// </summary>
        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) c.done = true;
            }
            catch (Exception e)
            {
                c.done = true;
                Print(e);
            }
        }

        internal static void Print(Exception e)
        {
            if (e is TargetInvocationException t) e = t.InnerException;
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>Calls the message of that name, whatever its access, on each script of the object.</summary>
        internal static void Send(GameObject go, string message)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                Call(b, message);
        }

        static void Call(MonoBehaviour b, string message)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m == null) return;
            try
            {
                if (m.Invoke(b, null) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Print(e);
            }
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>One frame: Start for new scripts, Update, the coroutines, then OnGUI.</summary>
        internal static void Frame()
        {
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(Live).ToList();
            foreach (MonoBehaviour b in scripts.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in scripts.Where(Live)) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.frame < frameCount && Live(c.owner)) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in scripts.Where(Live)) Call(b, "OnGUI");
            frameCount++;
        }
    }
}
