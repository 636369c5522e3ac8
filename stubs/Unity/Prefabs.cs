// Stand-in for what Unity's editor does with scenes and prefabs: it fills a component's public
// inspector fields with UI elements and copies objects the way Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Prefabs
    {
        static readonly string[] OwnNames = { "canvGrp", "canvasGroup", "rectTrans", "rectTransform" };

        static IEnumerable<FieldInfo> InspectorFields(Type t) =>
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
             .Where(f => f.IsPublic || f.GetCustomAttribute<SerializeField>() != null);

        /// <summary>
        /// Fills each empty inspector field of c: a UI element per field, named by the field, and a
        /// project component from shared(type) when given, else a new one. Arrays and lists get as
        /// many elements as they were made to hold.
        /// </summary>
        public static void Fill(Component c, Func<Component, Type, string, Component> shared)
        {
            foreach (FieldInfo f in InspectorFields(c.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(c);
                if (t.IsArray && IsObject(t.GetElementType()))
                {
                    Array a = (Array)v ?? Array.CreateInstance(t.GetElementType(), 0);
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) == null) a.SetValue(Make(c, t.GetElementType(), f.Name + i, null), i);
                    f.SetValue(c, a);
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsObject(t.GetGenericArguments()[0]))
                {
                    IList l = (IList)v ?? (IList)Activator.CreateInstance(t);
                    int n = ((dynamic)l).Capacity;
                    for (int i = l.Count; i < n; i++) l.Add(Make(c, t.GetGenericArguments()[0], f.Name + i, null));
                    f.SetValue(c, l);
                }
                else if (IsObject(t) && (v == null || (v is Object o && !o)))
                    f.SetValue(c, Make(c, t, f.Name, shared));
            }
        }

        /// <summary>Prefabs are engine assets: a prefab is a new object outside the scene holding the component.</summary>
        public static Component Asset(Type t, string name)
        {
            GameObject go = new GameObject(name) { asset = true };
            Engine.roots.Remove(go);
            Component c = go.AddComponent(t);
            Fill(c, null);
            return c;
        }

        /// <summary>A copy keeps its own new event, as listeners added at run time are not copied.</summary>
        static bool IsEvent(Type t) => typeof(Events.UnityEvent).IsAssignableFrom(t) ||
            (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Events.UnityEvent<>));

        static bool IsObject(Type t) => typeof(Object).IsAssignableFrom(t);

        static object Make(Component owner, Type t, string field, Func<Component, Type, string, Component> shared)
        {
            if (OwnNames.Contains(field) && typeof(Component).IsAssignableFrom(t))
                return owner.gameObject.GetComponent(t) ?? owner.gameObject.AddComponent(t);
            // Sprite and AudioClip fields stay null, whereas in Unity they hold whatever assets
            // were assigned in the editor.
            if (t == typeof(Sprite) || t == typeof(AudioClip)) return null;
            if (shared != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("UnityEngine"))
            {
                Component s = shared(owner, t, owner.GetType().Name + "." + field);
                if (s != null) return s;
            }
            if (shared != null && (t == typeof(GameObject) || t == typeof(CanvasGroup) || t == typeof(RectTransform) || t == typeof(Transform)))
            {
                Component s = shared(owner, t, owner.GetType().Name + "." + field);
                if (s != null) return t == typeof(GameObject) ? s.gameObject : s.gameObject.GetComponent(t) ?? s.gameObject.AddComponent(t);
            }
            GameObject go = new GameObject(field);
            go.asset = owner.gameObject.asset;
            go.transform.SetParent(owner.transform, false);
            if (t == typeof(GameObject)) return go;
            if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
            Component c = go.GetComponent(t) ?? go.AddComponent(t);
            if (c is MonoBehaviour) { go.AddComponent<CanvasGroup>(); Fill(c, null); }
            return c;
        }

        /// <summary>Copies an object and its children; references inside the copied tree point at the copies.</summary>
        public static T Clone<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component oc && !(oc is Transform))
                    foreach (FieldInfo f in InspectorFields(oc.GetType()).Where(f => !IsEvent(f.FieldType)))
                        f.SetValue(pair.Value, Remap(f.GetValue(oc), map));
            copy.asset = false;
            Engine.roots.Add(copy);
            foreach (GameObject g in Engine.Tree(copy)) g.asset = false;
            if (copy.activeInHierarchy) Engine.ActiveChanged(copy, true);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { asset = true, activeSelf = src.activeSelf };
            Engine.roots.Remove(go);
            map[src] = go;
            map[src.transform] = go.transform;
            var rt = (RectTransform)go.transform; var srt = (RectTransform)src.transform;
            // Only anchoredPosition, sizeDelta and localScale carry over to the copy, whereas
            // Unity's Instantiate copies the whole transform.
            rt.anchoredPosition = srt.anchoredPosition; rt.sizeDelta = srt.sizeDelta; rt.localScale = srt.localScale;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                Component n = go.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabledRaw = b.enabled;
                if (!(c is MonoBehaviour)) foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.DeclaringType != typeof(Object) && f.DeclaringType != typeof(Component)))
                    if (!f.FieldType.IsGenericType && !IsEvent(f.FieldType)) f.SetValue(n, f.GetValue(c));
                map[c] = n;
            }
            foreach (Transform ch in src.transform.children)
                CopyTree(ch.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Array a && IsObject(a.GetType().GetElementType()))
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList l && v.GetType().IsGenericType && IsObject(v.GetType().GetGenericArguments()[0]))
            {
                IList nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) nl.Add(Remap(e, map));
                return nl;
            }
            return v;
        }
    }
}
