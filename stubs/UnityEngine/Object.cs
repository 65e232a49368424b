// Stand-in for UnityEngine.Object (the engine is not rebuilt): identity, destruction at frame end,
// Instantiate that clones a hierarchy and points references inside it at the copies, and the
// scene searches; ScriptableObject, and ISerializationCallbackReceiver as a marker (never called).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; } = "";

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public override bool Equals(object other) => other is Object o ? this == o : (other == null && destroyed);

        public override int GetHashCode() => base.GetHashCode();

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            Engine.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // Unlike Unity, which warns and keeps nothing when the target is not a root
                // object, this stub marks the target's root as kept, so the whole hierarchy above
                // the target survives a scene load.
                go.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return (T)Clone(original, parent, null, null, instantiateInWorldSpace);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, position, rotation);
        }

        private static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace = true)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType());
                CopySerializedFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }

            GameObject sourceGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneHierarchy(sourceGo, map);
            clone.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component sourceComponent && !(sourceComponent is Transform))
                {
                    CopySerializedFields(sourceComponent, pair.Value, map);
                }
            }

            Transform t = clone.transform;
            if (parent != null)
            {
                t.SetParent(parent, position.HasValue || worldSpace);
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }

            Engine.Activate(clone);
            return map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelfField = source.activeSelf;
            map[source] = copy;
            Transform st = source.transform;
            copy.transform.localPosition = st.localPosition;
            copy.transform.localRotation = st.localRotation;
            copy.transform.localScale = st.localScale;
            map[st] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                var cc = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b)
                {
                    ((Behaviour)cc).enabledField = b.enabled;
                }
                copy.Attach(cc);
                map[c] = cc;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CloneHierarchy(st.GetChild(i).gameObject, map);
                child.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// Copies what the engine serializes (public fields and [SerializeField] ones of plain,
        /// engine, list or [Serializable] types), pointing references at the copies in the map.
        /// </summary>
        internal static void CopySerializedFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || !IsSerializable(f.FieldType))
                    {
                        continue;
                    }
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
            }
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract)
            {
                return false;
            }
            return t.IsValueType && t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(CopyValue(item, map));
                    }
                    return newList;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Namespace == "UnityEngine"))
            {
                return value;
            }
            object copy = Activator.CreateInstance(t, true);
            CopySerializedFields(value, copy, map);
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type);
            so.name = type.Name;
            Engine.CallMagic(so, "Awake");
            Engine.CallMagic(so, "OnEnable");
            return so;
        }
    }

    public interface ISerializationCallbackReceiver
    {
    }
}
