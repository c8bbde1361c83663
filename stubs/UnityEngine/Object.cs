// A plain stand-in for Unity's objects, GameObjects and components, not a rebuild of the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject with its components and children; the clone's name ends in "(Clone)"
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = original.Copy();
            clone.name = original.name + "(Clone)";
            return clone;
        }

        /// <summary>
        /// Removes a GameObject, with its children, from its parent and the scene
        /// </summary>
        public static void Destroy(Object target)
        {
            GameObject gameObject = (GameObject)target;
            gameObject.transform.SetParent(null);
            gameObject.Remove();
        }
    }

    public class GameObject : Object
    {
        public string tag;
        private bool active = true;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            Attach(new RectTransform());
        }

        public bool activeSelf => active;
        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];

        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found) { return found; }
            }
            return null;
        }

        /// <summary>
        /// Looks on this GameObject first, then on its children
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found == null) { found = child.gameObject.GetComponentInChildren<T>(); }
            }
            return found;
        }

        /// <summary>
        /// Finds an active GameObject with the given tag
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.Find(gameObject => gameObject.active && gameObject.tag == tag);
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Host.fresh.Add(component);
            return component;
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            for (int i = 1; i < components.Count; i++) { copy.Attach(components[i].Copy()); }
            foreach (Transform child in transform) { child.gameObject.Copy().transform.SetParent(copy.transform); }
            return copy;
        }

        internal void Remove()
        {
            Host.objects.Remove(this);
            Host.fresh.RemoveAll(component => component.gameObject == this);
            Host.live.RemoveAll(component => component.gameObject == this);
            Host.routines.RemoveAll(routine => routine.owner.gameObject == this);
            foreach (Transform child in transform) { child.gameObject.Remove(); }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool isActiveAndEnabled => gameObject.activeSelf;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield; the frames run the rest
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Routine started = new Host.Routine { owner = this, steps = routine };
            Host.routines.Add(started);
            Host.Step(started);
        }

        public void StopAllCoroutines() { Host.routines.RemoveAll(routine => routine.owner == this); }
    }

    /// <summary>
    /// Enumerates a copy of its children, so that they can be destroyed while it loops
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Transform parent;
        private readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
