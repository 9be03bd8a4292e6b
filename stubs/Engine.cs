// Stand-in for the Unity host's running of a scene (stand-in-only API): the live objects, the
// registered prefabs, a frame step that calls Start once and then Update, and the scene references
// that Unity fills from the inspector.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static List<IEnumerator> coroutines = new List<IEnumerator>();

        // A prefab is an asset: out of the scene, so it neither runs nor is found.
        public static GameObject AddPrefab(string path, GameObject prefab)
        {
            remove(prefab, false);
            prefabs[path] = prefab;
            return prefab;
        }

        internal static void remove(GameObject g, bool destroy)
        {
            scene.Remove(g);
            if (destroy)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            foreach (var child in g.transform.children.ToList()) remove(child.gameObject, destroy);
        }

        // One frame: Start once on each live component of an active object, then Update.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            var live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            foreach (var c in live)
            {
                if (c && !c.started)
                {
                    c.started = true;
                    call(c, "Start");
                }
            }
            foreach (var c in live)
            {
                if (c && c.gameObject.activeInHierarchy) call(c, "Update");
            }
            foreach (var routine in coroutines.ToList())
            {
                if (!routine.MoveNext()) coroutines.Remove(routine);
            }
            Input.keysDown.Clear();
        }

        // Ends the scene: every object is destroyed, so singletons are made anew.
        public static void Reset()
        {
            foreach (var g in scene.ToList()) Object.Destroy(g);
            scene.Clear();
            prefabs.Clear();
            coroutines.Clear();
            Lean.Touch.LeanTouch.OnFingerSwipe = null;
            Lean.Touch.LeanTouch.OnFingerSet = null;
            Lean.Touch.LeanTouch.OnFingerUp = null;
        }

        internal static void call(Component c, string method)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        // As the scene would: each empty public or [SerializeField] field of an engine type gets
        // a fresh object: a component on a child named after the field, a blank asset, or an
        // array of one. Fields marked [HideInInspector] are the script's own.
        internal static void fillReferences(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool shown = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (!shown || f.IsDefined(typeof(HideInInspector)) || f.GetValue(c) != null) continue;
                    Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    if (!typeof(Object).IsAssignableFrom(type)) continue;
                    Object value = make(type, f.Name, c.transform);
                    if (f.FieldType.IsArray)
                    {
                        var array = Array.CreateInstance(type, 1);
                        array.SetValue(value, 0);
                        f.SetValue(c, array);
                    }
                    else f.SetValue(c, value);
                }
            }
        }

        static Object make(Type type, string name, Transform parent)
        {
            if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type)) return (Object)Activator.CreateInstance(type);
            var g = new GameObject(name);
            g.transform.parent = parent;
            if (type == typeof(GameObject)) return g;
            var component = g.AddComponent(type);
            // A button comes with its label, as Unity makes one.
            if (component is UI.Button) make(typeof(UI.Text), "Text", g.transform);
            return component;
        }
    }
}
