// Stand-in for the Unity engine (UnityEngine): objects, components and the player loop that
// runs them. Only the members that SOMII, its Player and the DOTween replacement call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal int id = ++count;
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool nullA = IsNull(a), nullB = IsNull(b);
            if (nullA || nullB)
                return nullA && nullB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && IsNull(this));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // This returns only the name, where Unity's ToString also appends the object's type in
            // parentheses.
            return name;
        }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
                Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, position, rotation);
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, position, rotation);
        }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            // Unlike Unity, which copies the whole hierarchy under the original, this copies only
            // the source object's own components. The copy's transform starts with no parent and
            // no children, and MemberwiseClone carries over every field, not just the serialized
            // ones that Unity copies.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)", false);
            copy.tag = source.tag;
            Dictionary<object, object> map = new Dictionary<object, object>();
            map[source] = copy;
            List<Component> copies = new List<Component>();
            foreach (Component c in source.components)
            {
                Component cc = (Component)c.MemberwiseClone();
                cc.id = ++count;
                cc.destroyed = false;
                cc.gameObject = copy;
                if (cc is Transform t)
                {
                    t.children = new List<Transform>();
                    t.parent = null;
                }
                map[c] = cc;
                copies.Add(cc);
                copy.components.Add(cc);
            }
            foreach (Component cc in copies)
            {
                for (Type t = cc.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // references to the original's own object and components point at the copy's;
                        // arrays are the copy's own, as Unity serializes them
                        object v = f.GetValue(cc);
                        if (v is Array array)
                        {
                            Array own = (Array)array.Clone();
                            for (int i = 0; i < own.Length; i++)
                                if (own.GetValue(i) is object e && !e.GetType().IsValueType && map.TryGetValue(e, out object ne))
                                    own.SetValue(ne, i);
                            f.SetValue(cc, own);
                        }
                        else if (v != null && !f.FieldType.IsValueType && map.TryGetValue(v, out object nv))
                        {
                            f.SetValue(cc, nv);
                        }
                    }
                }
            }
            copy.transform = (Transform)map[source.transform];
            if (position.HasValue)
                copy.transform.position = position.Value;
            if (rotation.HasValue)
                copy.transform.localRotation = rotation.Value;
            // The copy is always made active, where Unity keeps the original's active state.
            copy.activeSelf = true;
            Engine.AddObject(copy);
            foreach (Component cc in copies)
                Engine.Created(cc);
            return map[original] as Object;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool inScene;
        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public string tag = "Untagged";
        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
            Engine.AddObject(this);
        }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            activeSelf = active;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.inScene && go.activeInHierarchy && !go.destroyed && go.name == name)
                    return go;
            return null;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            Activated(value);
        }

        // The object and its children, as they become active or inactive in the hierarchy.
        void Activated(bool value)
        {
            if (value && !activeInHierarchy)
                return;
            if (value)
            {
                foreach (Component c in components.ToArray())
                    Engine.Activated(c);
            }
            else
            {
                // Deactivation here only stops the object's coroutines, while Unity would also
                // call OnDisable on its enabled scripts.
                Engine.StopCoroutines(co => co.owner.gameObject == this);
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.Activated(value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is RectTransform rt)
            {
                components.Remove(transform);
                transform = rt;
            }
            Engine.Created(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            // The object and its children are searched whether they are active or not, unlike
            // Unity, whose GetComponentInChildren skips inactive objects unless asked to include
            // them.
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb)
                    Engine.Invoke(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            owner.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so setting it calls no OnEnable or OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal double resumeTime;
        internal bool done;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool isAwake, isStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.coroutines.ToArray())
                if (co.owner == (object)this && co.methodName == methodName)
                    Engine.Stop(co);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                Engine.Stop(routine);
        }
    }
}
