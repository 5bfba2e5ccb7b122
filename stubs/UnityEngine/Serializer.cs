// Stand-in for Unity's serializer: the non-null defaults of a new component or asset, and the deep
// copy that Object.Instantiate makes of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Serializer
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Instance fields of a type and its bases, down to (not into) the engine's own base classes.</summary>
        internal static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) yield return f;
            }
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        internal static void FillDefaults(object target) { FillDefaults(target, 0); }

        static void FillDefaults(object target, int depth)
        {
            // Nesting stops past depth 6, so deeper serializable classes stay null; Unity's limit
            // is 10.
            if (depth > 6) return;
            foreach (FieldInfo f in AllFields(target.GetType()))
            {
                if (!Serialized(f)) continue;
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Namespace != "UnityEngine")
                {
                    // structs hold their own serializable fields
                    FillDefaults(value, depth + 1);
                    f.SetValue(target, value);
                    continue;
                }
                if (value != null) continue;
                if (t == typeof(string)) f.SetValue(target, string.Empty);
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (typeof(UnityEventBase).IsAssignableFrom(t)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    object inner = Activator.CreateInstance(t);
                    FillDefaults(inner, depth + 1);
                    f.SetValue(target, inner);
                }
            }
        }

        /// <summary>Copies a field value for a clone: references inside the copied hierarchy point at the clones.</summary>
        internal static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.Namespace == "UnityEngine" && t.IsValueType) return value;
            if (depth > 8 || value is Delegate) return value;
            if (value is UnityEventBase ev) return ev.CloneEvent();
            if (t.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(Copy(source.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(Copy(item, map, depth + 1));
                return copy;
            }
            if (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) && !(value is IEnumerable))
            {
                object copy = t.IsValueType ? value : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                foreach (FieldInfo f in AllFields(t)) f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }
    }

    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is GameObject go) return CloneGameObject(go, position, rotation);
            // The component returned is the first one of that type on the clone's root, not the
            // exact copy of c as in Unity, when the root holds several.
            if (original is Component c) return CloneGameObject(c.gameObject, position, rotation).GetComponent(c.GetType());
            Object copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
            var map = new Dictionary<Object, Object> { { original, copy } };
            foreach (FieldInfo f in Serializer.AllFields(original.GetType())) f.SetValue(copy, Serializer.Copy(f.GetValue(original), map, 0));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CloneGameObject(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            bool assets = Engine.BuildingAssets;
            Engine.BuildingAssets = false;
            GameObject root = CopyObjects(original, null, map, pairs);
            Engine.BuildingAssets = assets;
            root.name = original.name + "(Clone)";
            foreach (var pair in pairs)
            {
                // Every field without NonSerialized is copied, private and unmarked ones too,
                // unlike Unity, whose Instantiate copies only serialized fields.
                foreach (FieldInfo f in Serializer.AllFields(pair.Key.GetType()))
                    f.SetValue(pair.Value, Serializer.Copy(f.GetValue(pair.Key), map, 0));
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
            }
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (!Engine.BuildingScene)
                foreach (var pair in pairs) if (pair.Value.gameObject.activeInHierarchy) Engine.Awaken(pair.Value);
            return root;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.layer = source.layer;
            copy.tag = source.tag;
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in source.components.Skip(1).ToList())
            {
                if (c.destroyed) continue;
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
                pairs.Add(new KeyValuePair<Component, Component>(c, clone));
            }
            foreach (Transform child in source.transform.children.ToList())
                if (!child.destroyed) CopyObjects(child.gameObject, copy.transform, map, pairs);
            return copy;
        }
    }
}
