// Stand-in for the game engine (Unity), which cannot be had here: objects, components, the
// hierarchy and the copying that the game's scripts rely on. Nothing is drawn. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored in this stub; in Unity, adding a script that carries this attribute
        /// also adds the required component.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool destroyed { get { return false; } }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Copy(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Copy(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            // Destroying a component dooms its whole GameObject in this stub; Unity removes only
            // that component.
            if (go == null && obj is Component)
                go = ((Component)obj).gameObject;
            if (go != null)
                Engine.Doom(go);
        }

        // Copies the whole object with its children. Public fields are copied; references into the
        // copied hierarchy, also inside lists and arrays, point at the copies.
        static Object Copy(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = position ?? src.transform.position;
            copy.transform.localRotation = rotation ?? src.transform.rotation;
            foreach (var pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform)
                    continue;
                // Only public fields are copied in this stub; Unity also copies private fields
                // marked SerializeField.
                foreach (var field in pair.Key.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                if (pair.Key is Behaviour)
                    ((Behaviour)pair.Value).isEnabled = ((Behaviour)pair.Key).isEnabled;
            }
            if (copy.activeInHierarchy)
                Engine.Activation(copy, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(src.name);
            copy.tag = src.tag;
            copy.activeSelfField = src.activeSelfField;
            copy.transform.localPosition = src.transform.localPosition;
            copy.transform.localRotation = src.transform.localRotation;
            copy.transform.localScale = src.transform.localScale;
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (var c in src.components)
                if (!(c is Transform))
                    map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentRaw(copy.transform);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
                return map.TryGetValue(obj, out var copied) ? copied : obj;
            if (value is Array array)
            {
                var result = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    result.Add(Remap(item, map));
                return result;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool isPrefab;
        internal bool isDestroyed;
        /// <summary>
        /// Any text is taken as a tag in this stub; Unity throws when the tag is not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfField; } }

        // A prefab is never run; an object under an inactive parent is inactive.
        public bool activeInHierarchy
        {
            get
            {
                return !isDestroyed && !isPrefab && activeSelfField
                    && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        internal override bool destroyed { get { return isDestroyed; } }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value)
                return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (activeInHierarchy != was)
                Engine.Activation(this, !was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour && Engine.running && activeInHierarchy)
                Engine.Wake((MonoBehaviour)c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        // Calls the method of that name, whatever its access, on every script of the object.
        public void SendMessage(string methodName) { Send(methodName); }

        public void SendMessage(string methodName, object value) { Send(methodName, value); }

        void Send(string methodName, params object[] args)
        {
            bool found = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour && Engine.Find(c.GetType(), methodName, args.Length) != null)
                {
                    found = true;
                    Engine.Call(c, methodName, args);
                }
            if (!found)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public override string name { get { return go.name; } set { go.name = value; } }

        internal override bool destroyed { get { return ReferenceEquals(go, null) || go.isDestroyed; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour && Engine.running && gameObject.activeInHierarchy)
                {
                    if (value)
                        Engine.Wake((MonoBehaviour)this);
                    else
                        Engine.Disable((MonoBehaviour)this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, 0); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }

        public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        // World positions follow the parent chain; scale is left out.
        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
            set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                bool was = gameObject.activeInHierarchy;
                SetParentRaw(value);
                position = pos;
                rotation = rot;
                if (gameObject.activeInHierarchy != was)
                    Engine.Activation(gameObject, !was);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null)
                value.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void Rotate(Vector3 axis, float angle) { localRot = localRot * Quaternion.AngleAxis(angle, axis); }

        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
    }

    // A trigger box around its object's world position.
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool enabled = true;
    }
}
