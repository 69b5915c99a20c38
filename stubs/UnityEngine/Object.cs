// Stand-in for the Unity engine: objects, components and transforms of the loaded scene.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones a prefab with its children and components; a reference to a part of the original
        // points at the clone's own part.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be cloned here, and the cast throws otherwise; Unity's
            // Instantiate also clones a lone component together with its object.
            GameObject clone = ((GameObject)original).Copy(null, map);
            clone.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<MonoBehaviour>())
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object own)) f.SetValue(c, own);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        // Removes the object at the end of the frame.
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        // The active objects' components of type T in the loaded scene, in the order the objects were made.
        public static T[] FindObjectsOfType<T>() where T : Object => GameObject.Live().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform;
        // Set by the host on a prefab's root: it and its children are not part of the scene.
        public bool isPrefab;
        public bool activeSelf { get; private set; } = true;
        internal bool removed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        bool prefab => transform.parent == null ? isPrefab : transform.parent.gameObject.prefab;
        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.prefab && g.activeInHierarchy).ToList();

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is sent here, whereas Unity calls a script's Awake as it is added.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// An undefined tag gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Live().FirstOrDefault(g => g.tag == tag);

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = g;
            map[transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                Component k = c.Clone();
                k.gameObject = g;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(g.transform, map);
            return g;
        }

        internal void Remove()
        {
            all.Remove(this);
            removed = true;
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        /// <summary>
        /// Shallow: list and array fields stay shared with the original, while Unity gives a clone
        /// its own copies of serialized ones.
        /// </summary>
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // The host sets it; local position and rotation are kept relative to the new parent.
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's parent setter instead keeps the world position and rotation.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            // Ignores the parent's scale, which Unity's world position includes.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles => localRotation.eulerAngles;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            if (d.magnitude == 0) return;
            rotation = Quaternion.Euler((float)(System.Math.Asin(-d.y / d.magnitude) * 180 / System.Math.PI),
                                        (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI), 0);
        }

        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }
}
