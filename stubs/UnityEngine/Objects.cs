// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, messages and the frame loop.
// Not Unity's code; a plain replacement written from how the game's scripts call it (see ../../README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        static int s_NextID = 1;
        readonly int m_ID = s_NextID++;
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public int GetInstanceID() { return m_ID; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && m_Destroyed); }
        public override int GetHashCode() { return m_ID; }

        public static void Destroy(Object a_Obj) { Destroy(a_Obj, 0f); }
        public static void Destroy(Object a_Obj, float a_fDelay)
        {
            if (IsNull(a_Obj)) return;
            Engine.QueueDestroy(a_Obj, Time.time + a_fDelay);
        }
        public static void DontDestroyOnLoad(Object a_Obj)
        {
            GameObject go = a_Obj as GameObject ?? (a_Obj is Component ? ((Component)a_Obj).gameObject : null);
            // This stub marks the root of any object or component passed in, unlike Unity, which
            // applies DontDestroyOnLoad only to root GameObjects (or components on them) and gives
            // a warning otherwise.
            if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
        }
        public static T Instantiate<T>(T a_Original) where T : Object { return (T)Engine.Clone(a_Original, null, null); }
        public static Object Instantiate(Object a_Original, Vector3 a_Pos, Quaternion a_Rot) { return Engine.Clone(a_Original, a_Pos, a_Rot); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type a_Type)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (a_Type.IsInstanceOfType(go)) return go;
                Component c = go.GetComponent(a_Type);
                if (c != null) return c;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_KeepOnLoad;
        internal bool m_IsPrefab;
        bool m_Active = true;
        readonly Transform m_Transform;

        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag that
        /// is not defined in the project is set.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is stored in this stub, unlike Unity, which accepts only layers 0 to 31 and logs
        /// an error otherwise.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string a_Name)
        {
            name = a_Name;
            m_IsPrefab = Engine.BuildingPrefab;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.Register(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
        public bool isPrefab { get { return m_IsPrefab; } }
        /// <summary>
        /// This stub only sets the flag, unlike Unity, where activating sends OnEnable (and Awake
        /// on first activation) and deactivating sends OnDisable and stops the object's coroutines.
        /// </summary>
        public void SetActive(bool a_bValue) { m_Active = a_bValue; }
        public bool CompareTag(string a_Tag) { return tag == a_Tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type a_Type)
        {
            Component c = (Component)Activator.CreateInstance(a_Type, true);
            Attach(c);
            // Awake is run, or deferred during a scene load, whether or not the object is active
            // in this stub, unlike Unity, which calls Awake on a new MonoBehaviour only once its
            // GameObject is active in the hierarchy.
            if (!m_IsPrefab) Engine.AwakeOrDefer(c);
            return c;
        }
        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            c.OnAttach();
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type a_Type)
        {
            foreach (Component c in m_Components) if (a_Type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        internal IEnumerable<Component> Components { get { return m_Components; } }

        /// <summary>
        /// Only an exact name match is found in this stub, unlike Unity, which also reads a name
        /// containing '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string a_Name) { return Engine.SceneObjects().FirstOrDefault(g => g.name == a_Name && g.activeInHierarchy); }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal virtual void OnAttach() { }
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public bool CompareTag(string a_Tag) { return m_GameObject.tag == a_Tag; }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type a_Type) { return m_GameObject.GetComponent(a_Type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so setting it sends no OnEnable or OnDisable, unlike
        /// Unity, where enabled is a property that sends those messages.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal MonoBehaviour m_Owner;
        internal bool m_Done;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_fUntil;
        /// <summary>
        /// The deadline is fixed when the object is constructed in this stub, so reusing one
        /// instance for a later yield does not wait again, unlike Unity, which starts counting when
        /// it is yielded.
        /// </summary>
        public WaitForSeconds(float a_fSeconds) { m_fUntil = Time.time + a_fSeconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
        internal bool m_Awoken;
        public Coroutine StartCoroutine(IEnumerator a_Routine) { return Engine.StartCoroutine(this, a_Routine); }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition = Vector3.zero;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform a_Parent) { SetParent(a_Parent, true); }
        public void SetParent(Transform a_Parent, bool a_bWorldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = a_Parent;
            if (a_Parent != null)
            {
                a_Parent.m_Children.Add(this);
                if (a_Parent.gameObject.m_IsPrefab) Engine.MarkPrefab(gameObject);
            }
            if (a_bWorldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = a_Parent != null ? a_Parent.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount { get { return m_Children.Count; } }
        public IEnumerator GetEnumerator() { return m_Children.ToList().GetEnumerator(); }
        /// <summary>
        /// Only direct children are matched by exact name in this stub, unlike Unity, which also
        /// follows '/' paths through descendants.
        /// </summary>
        public Transform Find(string a_Name) { return m_Children.FirstOrDefault(c => c.name == a_Name); }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 ps = m_Parent != null ? m_Parent.lossyScale : Vector3.one;
                return Vector3.Scale(ps, m_LocalScale);
            }
        }
        public Quaternion rotation
        {
            get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
            set { m_LocalRotation = m_Parent != null ? m_Parent.rotation.Inverse() * value : value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return m_Parent != null ? m_Parent.TransformPoint(m_LocalPosition) : m_LocalPosition; }
            set { m_LocalPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
        }
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_LocalRotation * Vector3.Scale(m_LocalScale, p) + m_LocalPosition;
            return m_Parent != null ? m_Parent.TransformPoint(local) : local;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = m_Parent != null ? m_Parent.InverseTransformPoint(p) : p;
            Vector3 v = m_LocalRotation.Inverse() * (local - m_LocalPosition);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Rotate(Vector3 a_Euler) { Rotate(a_Euler, Space.Self); }
        public void Rotate(Vector3 a_Euler, Space a_Space)
        {
            Quaternion q = Quaternion.Euler(a_Euler);
            if (a_Space == Space.Self) m_LocalRotation = m_LocalRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void RotateAround(Vector3 a_Point, Vector3 a_Axis, float a_fAngle)
        {
            Quaternion q = Quaternion.AngleAxis(a_fAngle, a_Axis);
            position = a_Point + q * (position - a_Point);
            rotation = q * rotation;
        }
    }

    // Drives the stand-in: scene registry, object lists, messages and the frame loop. The host and tests call it.
    public static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        internal static string s_PendingLoad;

        // While true, new GameObjects are prefab assets: outside the scene, never ticked, woken only when cloned.
        public static bool BuildingPrefab;
        public static string LoadedScene { get; private set; }
        public static event Action<string> SceneLoaded;

        public static void RegisterScene(string a_Name, Action a_Builder) { s_Scenes[a_Name] = a_Builder; }

        // Clears everything, for a fresh run (tests).
        public static void Reset()
        {
            foreach (GameObject go in s_Objects) go.m_Destroyed = true;
            s_Objects.Clear(); s_PendingStart.Clear(); s_PendingDestroy.Clear(); s_Coroutines.Clear();
            s_PendingLoad = null; LoadedScene = null; BuildingPrefab = false; s_DeferredAwake = null;
            Time.Reset(); Input.Reset(); GUI.Reset(); Physics2D.Reset(); Application.Reset();
        }

        // Loads a scene at once, as the player does with its first scene.
        public static void LoadScene(string a_Name)
        {
            if (!s_Scenes.ContainsKey(a_Name)) { Debug.LogError("Scene '" + a_Name + "' couldn't be loaded: it is not registered."); return; }
            foreach (GameObject go in s_Objects.ToList())
                if (!go.m_IsPrefab && !go.transform.root.gameObject.m_KeepOnLoad) DestroyNow(go);
            foreach (GameObject go in s_Objects.Where(o => o.m_IsPrefab).ToList()) DestroyNow(go);
            s_PendingDestroy.Clear();
            LoadedScene = a_Name;
            Time.LevelLoaded();
            if (SceneLoaded != null) SceneLoaded(a_Name);
            BuildingPrefab = false;
            s_DeferredAwake = new List<Component>();
            try { s_Scenes[a_Name](); }
            finally
            {
                List<Component> woken = s_DeferredAwake;
                s_DeferredAwake = null;
                BuildingPrefab = false;
                foreach (Component c in woken) if (!c.m_Destroyed && !c.gameObject.isPrefab) Awake(c);
            }
        }

        public static void RunFrames(int a_iCount) { for (int i = 0; i < a_iCount; i++) Step(); }

        public static void Step()
        {
            Time.BeginFrame();
            GUI.BeginFrame();
            RunPendingStarts();
            // FixedUpdate runs exactly once per Step in this stub, unlike Unity, which runs as
            // many fixed steps per frame as the elapsed time needs, possibly none or several.
            Broadcast("FixedUpdate");
            Physics2D.Simulate(Time.fixedDeltaTime);
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            foreach (Camera cam in Live<Camera>()) SendMessage(cam.gameObject, "OnPostRender");
            Broadcast("OnGUI");
            Input.EndFrame();
            GUI.EndFrame();
            RunPendingDestroys();
            if (s_PendingLoad != null) { string scene = s_PendingLoad; s_PendingLoad = null; LoadScene(scene); }
        }

        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static void MarkPrefab(GameObject go)
        {
            go.m_IsPrefab = true;
            foreach (Transform t in go.transform.m_Children) MarkPrefab(t.gameObject);
        }
        internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(o => !o.m_IsPrefab && !o.m_Destroyed).ToList(); }
        public static IEnumerable<T> Live<T>()
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToList())
                    if (c is T && !c.m_Destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) yield return (T)(object)c;
            }
        }

        // Messages: the method on the most-derived class that declares it, whatever its visibility.
        internal static MethodInfo FindMessage(Type a_Type, string a_Name)
        {
            string key = a_Type.FullName + ":" + a_Name;
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            for (Type t = a_Type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == a_Name && x.GetParameters().Length <= 1);
                if (m != null) break;
            }
            s_Methods[key] = m;
            return m;
        }
        internal static object Invoke(MonoBehaviour mb, string a_Name, object a_Arg)
        {
            MethodInfo m = FindMessage(mb.GetType(), a_Name);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { a_Arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
        static void Broadcast(string a_Name)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>().ToList())
                if (!mb.m_Destroyed && mb.enabled && mb.m_Started && mb.gameObject.activeInHierarchy) Invoke(mb, a_Name, null);
        }
        public static void SendMessage(GameObject go, string a_Name, object a_Arg = null)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToList())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && mb.enabled) Invoke(mb, a_Name, a_Arg);
            }
        }

        // While a scene is built, Awake waits until all its objects and fields are set, as in a loaded Unity scene.
        static List<Component> s_DeferredAwake;
        internal static void AwakeOrDefer(Component c)
        {
            if (s_DeferredAwake != null) s_DeferredAwake.Add(c);
            else Awake(c);
        }
        internal static void Awake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_Awoken) return;
            mb.m_Awoken = true;
            Invoke(mb, "Awake", null);
            s_PendingStart.Add(mb);
        }
        static void RunPendingStarts()
        {
            List<MonoBehaviour> deferred = new List<MonoBehaviour>();
            for (int pass = 0; pass < 16 && s_PendingStart.Count > 0; pass++)
            {
                List<MonoBehaviour> batch = s_PendingStart.ToList();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.m_Destroyed) continue;
                    if (!mb.enabled || !mb.gameObject.activeInHierarchy) { deferred.Add(mb); continue; }
                    mb.m_Started = true;
                    object result = Invoke(mb, "Start", null);
                    if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
                }
            }
            s_PendingStart.AddRange(deferred);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour a_Owner, IEnumerator a_Routine)
        {
            Coroutine co = new Coroutine { m_Owner = a_Owner };
            co.m_Stack.Push(a_Routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }
        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToList()) if (!co.m_Done) Advance(co);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }
        static void Advance(Coroutine co)
        {
            while (co.m_Stack.Count > 0)
            {
                // A coroutine ends here only when its owner is destroyed, unlike Unity, which also
                // stops a behaviour's coroutines when its GameObject is deactivated.
                if (co.m_Owner.m_Destroyed) { co.m_Done = true; return; }
                IEnumerator it = co.m_Stack.Peek();
                object cur = it.Current;
                if (cur is WaitForSeconds && Time.time < ((WaitForSeconds)cur).m_fUntil) return;
                if (cur is Coroutine && !((Coroutine)cur).m_Done) return;
                bool more;
                try { more = it.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (!more) { co.m_Stack.Pop(); continue; }
                if (it.Current is IEnumerator) { co.m_Stack.Push((IEnumerator)it.Current); continue; }
                return;
            }
            co.m_Done = true;
        }

        internal static void QueueDestroy(Object a_Obj, float a_fAt) { s_PendingDestroy.Add(new KeyValuePair<Object, float>(a_Obj, a_fAt)); }
        static void RunPendingDestroys()
        {
            foreach (KeyValuePair<Object, float> d in s_PendingDestroy.ToList())
            {
                if (d.Value > Time.time + 1e-4f) continue;
                s_PendingDestroy.Remove(d);
                DestroyNow(d.Key);
            }
        }
        static void DestroyNow(Object a_Obj)
        {
            if (a_Obj.m_Destroyed) return;
            GameObject go = a_Obj as GameObject;
            if (go == null)
            {
                Component c = a_Obj as Component;
                if (c == null) { a_Obj.m_Destroyed = true; return; }
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
            SendMessage(go, "OnDestroy");
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
            s_Objects.Remove(go);
        }

        // Instantiate: a deep clone of the hierarchy; references inside it point at the clone's counterparts.
        internal static Object Clone(Object a_Original, Vector3? a_Pos, Quaternion? a_Rot)
        {
            GameObject src = a_Original as GameObject ?? ((Component)a_Original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = BuildingPrefab;
            BuildingPrefab = false;
            GameObject copy = CloneTree(src, null, map);
            BuildingPrefab = wasBuilding;
            copy.name = src.name + "(Clone)";
            if (a_Pos.HasValue) copy.transform.position = a_Pos.Value;
            if (a_Rot.HasValue) copy.transform.rotation = a_Rot.Value;
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            foreach (Object o in map.Values.ToList()) if (o is Component) AwakeOrDefer((Component)o);
            return a_Original is GameObject ? copy : map[a_Original];
        }
        static GameObject CloneTree(GameObject src, Transform a_Parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            map[src] = go;
            map[src.transform] = go.transform;
            go.tag = src.tag; go.layer = src.layer; go.SetActive(src.activeSelf);
            if (a_Parent != null) { go.transform.m_Parent = a_Parent; a_Parent.m_Children.Add(go.transform); }
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.m_Children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }
        static void CopyFields(Component a_From, Component a_To, Dictionary<Object, Object> map)
        {
            for (Type t = a_From.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Component).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (engine && (f.Name == "m_Started" || f.Name == "m_Awoken")) continue;
                    f.SetValue(a_To, CloneValue(f.GetValue(a_From), map));
                }
            }
        }
        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            Array arr = v as Array;
            if (arr != null)
            {
                Array na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CloneValue(arr.GetValue(i), map), i);
                return na;
            }
            IList list = v as IList;
            if (list != null && v.GetType().IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) nl.Add(CloneValue(e, map));
                return nl;
            }
            if (v is GUIStyle) return new GUIStyle((GUIStyle)v);
            if (v is Material) return new Material((Material)v);
            return v;
        }
    }
}
