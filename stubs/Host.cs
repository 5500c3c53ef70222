// Stand-in for the Unity engine's player loop, on the host's side: it registers and loads scenes,
// keeps prefabs out of the scene, and runs one frame at a time with the given input.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each Step wakes newly active objects, starts enabled behaviours, runs one physics step, then
    /// Update, coroutines and LateUpdate, and last applies queued destroys and any pending scene
    /// load. Unlike Unity, the loop makes no FixedUpdate, OnEnable, OnDisable or OnDestroy calls,
    /// and a destroyed object is only marked and has its coroutines stopped.
    /// </summary>
    public static class Host
    {
        public static float frameStep = 1f / 60f;
        public static int frame;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static string sceneName;
        internal static string pendingScene;
        internal static bool building;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Destroys every object, builds the scene, then wakes each active object.
        /// </summary>
        public static void LoadScene(string name)
        {
            roots.ForEach(Kill);
            roots.Clear();
            destroyQueue.Clear();
            Physics2D.Reset();
            sceneName = name;
            building = true;
            scenes[name]();
            building = false;
            roots.ToArray().ForEach(Wake);
        }

        /// <summary>
        /// Takes an object out of the scene: it does not run and Find does not see it.
        /// </summary>
        public static GameObject Prefab(GameObject obj)
        {
            roots.Remove(obj);
            obj.isPrefab = true;
            return obj;
        }

        public static void Step(Dictionary<string, float> axes, IEnumerable<string> buttons)
        {
            frame++;
            Time.deltaTime = frameStep;
            Time.now += frameStep;
            Input.SetFrame(axes, buttons);
            roots.ToArray().ForEach(Wake);
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.enabled && !behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }
            // Physics advances once per Step by frameStep (1/60 s unless changed), whereas Unity
            // runs fixed steps of Time.fixedDeltaTime, 0.02 s by default, as many per frame as the
            // elapsed time needs.
            Physics2D.Simulate(frameStep);
            Update("Update");
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.RunCoroutines();
                }
            }
            Update("LateUpdate");

            foreach (Object obj in destroyQueue.ToArray())
            {
                if (obj is GameObject target && !target.destroyed)
                {
                    target.transform.Attach(null);
                    roots.Remove(target);
                    Kill(target);
                }
                else if (obj is Component component)
                {
                    component.gameObject.components.Remove(component);
                    component.destroyed = true;
                }
            }
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        static void Update(string method)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (behaviour.enabled && behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method, null);
                }
            }
        }

        static void ForEach(this GameObject[] objects, Action<GameObject> action)
        {
            Array.ForEach(objects, action);
        }

        /// <summary>
        /// The active objects of the scene, parents before children.
        /// </summary>
        internal static List<GameObject> Objects()
        {
            List<GameObject> found = new List<GameObject>();
            roots.ForEach(root => Collect(root, found));
            return found;
        }

        static void Collect(GameObject obj, List<GameObject> found)
        {
            if (obj.activeSelf && !obj.destroyed)
            {
                found.Add(obj);
                obj.transform.children.ForEach(child => Collect(child.gameObject, found));
            }
        }

        internal static List<T> Live<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject obj in Objects())
            {
                obj.components.ForEach(component => { if (component is T match) found.Add(match); });
            }
            return found;
        }

        internal static List<MonoBehaviour> Behaviours(GameObject obj, bool activeOnly)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            if (!activeOnly || obj.activeSelf)
            {
                obj.components.ForEach(component => { if (component is MonoBehaviour match) found.Add(match); });
                obj.transform.children.ForEach(child => found.AddRange(Behaviours(child.gameObject, activeOnly)));
            }
            return found;
        }

        internal static bool InScene(GameObject obj)
        {
            Transform top = obj.transform;
            while (top.parent != null)
            {
                top = top.parent;
            }
            return roots.Contains(top.gameObject);
        }

        /// <summary>
        /// Awake on each behaviour below that is active and has not woken.
        /// </summary>
        internal static void Wake(GameObject obj)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in Behaviours(obj, true))
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake", null);
                }
            }
        }

        static void Kill(GameObject obj)
        {
            obj.destroyed = true;
            foreach (MonoBehaviour behaviour in Behaviours(obj, false))
            {
                behaviour.StopAllCoroutines();
            }
            obj.components.ForEach(component => component.destroyed = true);
            obj.transform.children.ForEach(child => Kill(child.gameObject));
        }

        /// <summary>
        /// Copies an object with its children and components; references inside it point to the copy.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, copies);
            foreach (Object copy in copies.Values)
            {
                for (Type type = copy.GetType(); copy is MonoBehaviour && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(copy) is Object value && copies.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(copy, mapped);
                        }
                    }
                }
            }
            clone.transform.Attach(parent);
            return clone;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject clone = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            clone.tag = original.tag;
            clone.layer = original.layer;
            clone.activeSelf = original.activeSelf;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localEulerAngles = original.transform.localEulerAngles;
            clone.transform.localScale = original.transform.localScale;
            copies[original] = clone;
            copies[original.transform] = clone.transform;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component copy = (Component)component.MemberwiseCopy();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                    behaviour.routines = new List<Coroutine>();
                }
                else if (copy is Animator animator)
                {
                    animator.bools = new Dictionary<string, bool>();
                    animator.triggers = new List<string>();
                }
                clone.components.Add(copy);
                copies[component] = copy;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.Attach(clone.transform);
            }
            return clone;
        }

        internal static void Send(GameObject obj, string method, object argument)
        {
            foreach (Component component in obj.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Call(behaviour, method, argument);
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string method, object argument)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, method)] = info;
            }
            if (info == null || behaviour.destroyed)
            {
                return;
            }
            try
            {
                info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
