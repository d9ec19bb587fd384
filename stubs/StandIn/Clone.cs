// Object.Instantiate for the stand-in: copies a whole hierarchy with its components and their
// serialized fields, as Unity does; a reference to an object inside the copied hierarchy points
// at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static partial class Engine
    {
        internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // An original that is neither a GameObject nor a Component, such as a
            // ScriptableObject, comes back here as the very same object, whereas Unity's
            // Instantiate returns a new copy of it.
            if (srcGo == null) return original;
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            prefabDepth++;
            try { copy = CopyTree(srcGo, map); }
            finally { prefabDepth--; }
            copy.name = srcGo.name + "(Clone)";
            var src = srcGo.transformRef;
            var dst = copy.transformRef;
            if (parent != null)
            {
                dst.parentRef = parent;
                parent.children.Add(dst);
                SetScene(copy, parent.gameObject.sceneData);
                if (parent.gameObject.live) MakeLive(copy);
                if (worldPositionStays) { dst.position = src.position; dst.rotation = src.rotation; }
            }
            else
            {
                var scene = buildingScene ?? activeScene ?? ddolScene;
                SetScene(copy, scene);
                scene.roots.Add(copy);
                if (buildingScene == null) MakeLive(copy);
                if (!position.HasValue) { dst.localPos = src.position; dst.localRot = src.rotation; dst.localScl = src.lossyScale; }
            }
            if (position.HasValue) dst.position = position.Value;
            if (rotation.HasValue) dst.rotation = rotation.Value;
            foreach (var pair in map) if (pair.Value is Component c) c.AfterClone();
            if (copy.live && copy.activeInHierarchy) Activate(copy);
            if (original is GameObject) return (T)(Object)copy;
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            // Pass 1: the objects and their components; pass 2: the fields, so references can be remapped.
            var copy = MakeObjects(src, null, map);
            foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component sc && !(pair.Key is Transform && pair.Key.GetType() == typeof(Transform)))
                    CopyFields(sc, (Component)pair.Value, sc.GetType(), map);
            return copy;
        }

        static GameObject MakeObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var types = src.transformRef is RectTransform ? new[] { typeof(RectTransform) } : new Type[0];
            var go = new GameObject(src.name, types);
            if (parent != null) { go.transformRef.parentRef = parent; parent.children.Add(go.transformRef); }
            go.activeSelfFlag = src.activeSelfFlag;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transformRef] = go.transformRef;
            var st = src.transformRef; var dt = go.transformRef;
            dt.localPos = st.localPos; dt.localRot = st.localRot; dt.localScl = st.localScl;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.Attach(go);
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var ch in st.children) if (!ch.destroyed) MakeObjects(ch.gameObject, dt, map);
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> serializedFields = new Dictionary<Type, List<FieldInfo>>();

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            if (serializedFields.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            serializedFields[type] = list;
            return list;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType()) && !t.GetElementType().IsArray;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(type)) f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map));
            if (dst is Component) FillDefaults(dst, type, 0);
        }

        /// <summary>Unity's serializer never leaves a string, array, list or serializable class field null.</summary>
        internal static void FillDefaults(object obj, Type type, int depth)
        {
            // Nested serializable classes are filled only while depth is at most 6, so objects at
            // depth 7 or deeper keep null fields; Unity's serializer fills them down to its depth
            // limit of 10.
            if (depth > 6) return;
            foreach (var f in SerializedFields(type))
            {
                var t = f.FieldType;
                if (f.GetValue(obj) != null || typeof(Object).IsAssignableFrom(t) || t.IsValueType) continue;
                object v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);
                if (!(v is string) && !t.IsArray && !(v is IList)) FillDefaults(v, t, depth + 1);
                f.SetValue(obj, v);
            }
        }

        static object CopyValue(object v, Type declared, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (t.IsArray)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var item in list) nl.Add(CopyValue(item, t.GetGenericArguments()[0], map));
                return nl;
            }
            if (t.Namespace == "UnityEngine" && t.IsValueType) return v;
            object n = t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true);
            CopyFields(v, n, t, map);
            return n;
        }
    }
}
