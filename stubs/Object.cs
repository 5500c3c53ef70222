// Stand-in for the Unity engine, which is not rebuilt here: scene objects, their components and
// coroutines, as far as the game's scripts use them.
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
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject clone = Host.Clone(original, parent);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.eulerAngles = rotation.eulerAngles;
            Host.Wake(clone);
            return clone;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Host.Live<T>().ToArray();
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = (object)a == null || a.destroyed;
            bool bGone = (object)b == null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal Object MemberwiseCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++count;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool isPrefab;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.roots.Add(this);
            foreach (Type type in types)
            {
                if (type != typeof(RectTransform))
                {
                    Add(type);
                }
            }
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            // Only an exact name matches here, whereas Unity's GameObject.Find also accepts a
            // hierarchy path with '/' separators.
            return Host.Objects().Find(obj => obj.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null here, unlike Unity, which throws a UnityException for a
            // tag not defined in the project.
            return Host.Objects().Find(obj => obj.tag == tag);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add(typeof(T));
        }

        Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour && !Host.building && Host.InScene(this))
            {
                Host.Wake(this);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T found = activeInHierarchy ? GetComponent<T>() : default;
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// Deactivating stops the coroutines below; activating wakes what never woke.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            // Changing activeSelf sends no OnEnable or OnDisable here, while Unity sends them to
            // the enabled behaviours below.
            activeSelf = value;
            if (!value)
            {
                foreach (MonoBehaviour behaviour in Host.Behaviours(this, false))
                {
                    behaviour.StopAllCoroutines();
                }
            }
            else if (Host.InScene(this))
            {
                Host.Wake(this);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            T found = default;
            for (Transform at = transform; found == null && at != null; at = at.parent)
            {
                // Inactive ancestors are searched too, while Unity's GetComponentInParent without
                // includeInactive skips inactive objects.
                found = at.gameObject.GetComponent<T>();
            }
            return found;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Run((IEnumerator)method.Invoke(this, null), methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Run(routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            routines.ForEach(routine => routine.done |= routine.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            routines.ForEach(routine => routine.done = true);
        }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            // A coroutine starts here even on an inactive object, where Unity refuses to start it
            // and logs an error.
            Coroutine coroutine = new Coroutine { routine = routine, methodName = methodName };
            routines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        internal void RunCoroutines()
        {
            foreach (Coroutine coroutine in routines.ToArray())
            {
                if (!coroutine.done && Host.frame >= coroutine.resumeFrame && Time.now + 1e-6 >= coroutine.resumeAt)
                {
                    coroutine.Advance();
                }
            }
            routines.RemoveAll(routine => routine.done);
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int resumeFrame;
        internal double resumeAt;

        /// <summary>
        /// Runs to the next yield: null waits a frame, WaitForSeconds its time.
        /// </summary>
        internal void Advance()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                done = true;
            }
            resumeFrame = Host.frame + 1;
            // Only WaitForSeconds delays by time, and any other yielded value resumes next frame,
            // including a Coroutine from StartCoroutine, which Unity would wait on until it
            // finishes.
            resumeAt = routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
