// Stand-in for the Unity engine: the player loop. It keeps the scene's objects, calls the scripts'
// Awake/OnEnable/Start/Update/OnGUI/OnDisable/OnDestroy, runs coroutines, Invoke and delayed
// Destroy on a fixed frame clock, and loads scenes. Engine is not a Unity type: the host calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(Object target, float time)> delayedDestroys = new List<(Object, float)>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static int deferAwake;
        internal static int buildingPrefab;
        internal static string pendingScene;

        /// <summary>Exceptions thrown by scripts; as in Unity they are logged and the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static IEnumerable<GameObject> Objects() { return objects.Where(o => !o.destroyed).ToList(); }

        internal static bool Register(GameObject go)
        {
            if (buildingPrefab > 0) return false;
            objects.Add(go);
            return true;
        }

        internal static void Added(Component c)
        {
            if (!c.gameObject.inScene || !(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (deferAwake > 0) pendingAwake.Add(mb);
            else if (c.gameObject.activeInHierarchy) Awaken(mb);
        }

        private static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabledFlag && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (nowActive && mb.gameObject.activeInHierarchy)
                {
                    if (!mb.awoken) { if (deferAwake == 0) Awaken(mb); }
                    else if (mb.enabledFlag) Call(mb, "OnEnable");
                }
                else if (!nowActive && mb.awoken && mb.enabledFlag && ActiveBelow(mb.transform, go.transform))
                {
                    Call(mb, "OnDisable");
                }
            }
        }

        private static bool ActiveBelow(Transform t, Transform top)
        {
            for (; t != top; t = t.parent) if (!t.gameObject.activeSelf) return false;
            return true;
        }

        internal static object Call(MonoBehaviour mb, string name, object argument = null)
        {
            MethodInfo method = Find(mb.GetType(), name, argument != null);
            if (method == null) return null;
            try
            {
                var parameters = method.GetParameters();
                object[] args = parameters.Length == 0 ? null : new[] { Convert(argument, parameters[0].ParameterType) };
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Console.Error.WriteLine("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        private static MethodInfo Find(Type type, string name, bool withArgument)
        {
            if (methods.TryGetValue((type, name, withArgument), out var found)) return found;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length == (withArgument ? 1 : 0) ? 0 : 1).FirstOrDefault();
                if (found != null) break;
            }
            methods[(type, name, withArgument)] = found;
            return found;
        }

        private static object Convert(object value, Type type)
        {
            if (value is AnimationEvent e && type != typeof(AnimationEvent))
            {
                if (type == typeof(string)) return e.stringParameter;
                if (type == typeof(float)) return e.floatParameter;
                if (typeof(Object).IsAssignableFrom(type)) return e.objectReferenceParameter;
                value = e.intParameter;
            }
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.ToObject(type, value);
            return System.Convert.ChangeType(value, type);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            if (routine == null) return co;
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                co.done = true;
                Errors.Add(e);
                Console.Error.WriteLine("Exception in coroutine of " + co.owner.GetType().Name + ": " + e);
                return;
            }
            co.setFrame = Time.frameCount;
            // Only WaitForSeconds delays the next step; any other yielded value, a coroutine
            // included, resumes on the next frame, whereas Unity waits for a yielded coroutine to
            // finish.
            co.resumeAt = Time.time + (co.routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (var co in coroutines.Where(c => c.owner == owner && (methodName == null || c.methodName == methodName)))
                co.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }
        internal static void CancelInvoke(MonoBehaviour owner) { invokes.RemoveAll(i => ReferenceEquals(i.owner, owner)); }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (t > 0f) delayedDestroys.Add((obj, Time.time + t));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true).Where(m => m.awoken && !m.destroyed))
                {
                    if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                }
                go.transform.SetParent(null, false);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void Cleanup()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        /// <summary>Runs one frame: a pending scene load, then Start, Update, coroutines, Invoke, OnGUI and Destroy.</summary>
        public static void RunFrame()
        {
            if (pendingScene != null) LoadNow();
            Time.Advance();
            Input.BeginFrame();
            foreach (var mb in behaviours.ToList())
            {
                if (!mb.destroyed && mb.awoken && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            }
            foreach (var mb in behaviours.ToList())
            {
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            }
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed) continue;
                if (!co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Time.frameCount > co.setFrame && Time.time + 0.0001f >= co.resumeAt) Step(co);
            }
            foreach (var due in invokes.Where(i => Time.time + 0.0001f >= i.time).ToList())
            {
                invokes.Remove(due);
                if (!due.owner.destroyed) Call(due.owner, due.method);
            }
            GUI.BeginFrame();
            foreach (var mb in behaviours.ToList())
            {
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "OnGUI");
            }
            foreach (var due in delayedDestroys.Where(d => Time.time + 0.0001f >= d.time).ToList())
            {
                delayedDestroys.Remove(due);
                Destroy(due.target, 0f);
            }
            FlushDestroys();
            Input.EndFrame();
        }

        private static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            Cleanup();
        }

        /// <summary>Runs frames for the given game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / Time.deltaTime);
            for (int i = 0; i < frames; i++) RunFrame();
        }

        internal static void LoadNow()
        {
            string scene = pendingScene;
            pendingScene = null;
            foreach (var go in Objects().Where(o => o.transform.parent == null && !o.persistent)) DestroyNow(go);
            Cleanup();
            SceneManager.SetActive(scene);
            // Scripts added while the loaded event runs get Awake and OnEnable only after all its
            // handlers return, whereas Unity calls them before sceneLoaded.
            deferAwake++;
            try { SceneManager.RaiseLoaded(); }
            finally { deferAwake--; }
            var toWake = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (var mb in toWake.Where(m => !m.destroyed && m.gameObject.activeInHierarchy)) Awaken(mb);
        }

        /// <summary>Quitting the application: OnApplicationQuit on every script.</summary>
        public static void Quit()
        {
            foreach (var mb in behaviours.ToList().Where(b => !b.destroyed && b.awoken)) Call(mb, "OnApplicationQuit");
        }

        /// <summary>Destroys every object, persistent ones too, and clears the clock: a fresh start.</summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
            {
                foreach (var go in Objects().Where(o => o.transform.parent == null)) DestroyNow(go);
                Cleanup();
            }
            objects.Clear();
            behaviours.Clear();
            pendingAwake.Clear();
            coroutines.Clear();
            invokes.Clear();
            delayedDestroys.Clear();
            destroyQueue.Clear();
            Errors.Clear();
            pendingScene = null;
            Time.Reset();
            Input.SetPointer(Vector3.zero, false);
            Input.EndFrame();
            Resources.Clear();
        }
    }

    /// <summary>Instantiate: copies a hierarchy and the serialized fields of its components, pointing
    /// references inside the copied hierarchy at their copies, as Unity does.</summary>
    internal static class Prefabs
    {
        internal static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, null, map, "(Clone)");
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            foreach (Transform t in copy.GetComponentsInChildren<Transform>(true))
                foreach (var c in t.gameObject.components.ToList()) Engine.Added(c);
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, string suffix)
        {
            var go = new GameObject(source.name + suffix) { active = source.active, tag = source.tag };
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map, "");
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly;
                    if (serialized) f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            Type type = value.GetType();
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map);
                return copy;
            }
            // A struct comes back as a plain copy, so object references inside it still point into
            // the source hierarchy, whereas Unity remaps them to the copies.
            return value;
        }
    }
}
