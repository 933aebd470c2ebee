/*
 * Generic keyed container attached to a BaseObject, at most one per concrete processor type for
 * each owner. A static registry maps each owner to its processors by type name. GetProcessor finds
 * or creates and attaches one, and DettachProcessor clears it and frees the slot. The instance
 * members wrap a private Dictionary with lookups, predicate searches, removals and iteration.
 * Those iteration methods can run over a copy, so callbacks may change the data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GALNELOR {
    // 自动管理的容器管理层, 用于将对象进行分级管理
    public abstract class Processor<TKey, TValue> : IProcessor
    {
        /// <summary>
        /// Set by Attach and nulled by Dettach, so it is null whenever the processor is not
        /// registered.
        /// </summary>
        protected BaseObject owner;

        /// <summary>
        /// Static in a generic class, so each closed Processor&lt;TKey, TValue&gt; has its own
        /// registry. Inner keys are short type names.
        /// </summary>
        protected static readonly Dictionary<BaseObject, Dictionary<string, IProcessor>> processors = new Dictionary<BaseObject, Dictionary<string, IProcessor>>();

        private readonly Dictionary<TKey, TValue> coreDataSet = new Dictionary<TKey, TValue>();

        public int Count => coreDataSet.Count;

        /// <summary>
        /// Returns default(TValue) for a missing key instead of throwing.
        /// </summary>
        public TValue this[TKey key] => coreDataSet.GetValueOrDefault(key);

        /// <summary>
        /// Lazily creates the processor, so the first call for an entity attaches a new T and later
        /// calls return the same instance.
        /// </summary>
        public static T GetProcessor<T>(BaseObject entity) where T : Processor<TKey, TValue>, new()
        {
            if (entity == null)
                return null;

            // This lookup also creates the entity's empty pool, which Attach needs, because its
            // processors[entity] indexer would throw without it.
            var component = FindAttatchedProcessor<T>(entity);
            if (component == null) {
                component = new T();
                component.Attach(entity);
            }

            return component;
        }

        /// <summary>
        /// Looks up typeof(T).Name while Attach stores GetType().Name, so T must be the exact
        /// concrete type. Asking for a base type finds nothing.
        /// </summary>
        public static T FindAttatchedProcessor<T>(BaseObject entity) where T : Processor<TKey, TValue>
        {
            if (entity == null)
                return null;

            Dictionary<string, IProcessor> pool;
            if (processors.TryGetValue(entity, out pool)) {
                IProcessor component;
                if (pool.TryGetValue(typeof(T).Name, out component))
                    return component as T;
            }

            else {
                // Creating the pool here is a side effect of every lookup, HasProcessor included.
                processors.Add(entity, new Dictionary<string, IProcessor>());
            }

            return null;
        }

        public static bool HasProcessor<T>(BaseObject entity) where T : Processor<TKey, TValue>
        {
            return FindAttatchedProcessor<T>(entity) != null;
        }

        /// <summary>
        /// Returns false when the entity is null or has no such processor. Otherwise it detaches
        /// and returns true.
        /// </summary>
        public static bool DettachProcessor<T>(BaseObject entity) where T : Processor<TKey, TValue>
        {
            if (entity == null)
                return false;

            var component = FindAttatchedProcessor<T>(entity);
            if (component == null)
                return false;

            component.Dettach();
            return true;
        }

        #region  Excute Method
        /// <summary>
        /// def is returned only for a missing key, and a stored default value is returned as is.
        /// </summary>
        public TValue GetValue(TKey key, TValue def = default(TValue))
        {
            return coreDataSet.GetValueOrDefault(key, def);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return coreDataSet.TryGetValue(key, out value);
        }

        /// <summary>
        /// Returns the first match in dictionary enumeration order, or def if none match.
        /// </summary>
        public TValue GetValue(Predicate<TValue> predicate , TValue def = default(TValue))
        {
            foreach (var pair in coreDataSet) {
                var val = pair.Value;
                if (predicate(val))
                    return val;
            }

            return def;
        }

        public TValue GetValueOrDefault(Predicate<TValue> predicate , TValue def = default(TValue))
        {
            foreach (var value in coreDataSet.Values) {
                if (predicate(value))
                    return value;
            }

            return def;
        }

        public bool ContainsKey(TKey key)
        {
            return coreDataSet.ContainsKey(key);
        }

        public bool Contains(TKey key)
        {
            return ContainsKey(key);
        }

        /// <summary>
        /// A duplicate key is logged and ignored, so the first value stays and nothing is thrown.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            if (coreDataSet.ContainsKey(key)) {
                Debug.LogErrorFormat("禁止重复添加相同key值的对象 : {0}", key);
                return;
            }
            coreDataSet.Add(key, value);
        }

        public void Clear()
        {
            coreDataSet.Clear();
        }

        public void Add(KeyValuePair<TKey, TValue> pair)
        {
            if (coreDataSet.ContainsKey(pair.Key)) {
                Debug.LogErrorFormat("禁止重复添加相同key值的对象 : {0}", pair.Key);
                return;
            }
            coreDataSet.Add(pair.Key, pair.Value);
        }

        public List<TValue> GetValues(Predicate<TValue> predicate)
        {
            var res = new List<TValue>();
            foreach (var value in coreDataSet.Values) {
                if(predicate(value))
                    res.Add(value);
            }
            return res;
        }

        public void ForEach(Action<TValue> action, bool toAsyncContainors = false)
        {
            // With toAsyncContainors set, iteration runs over a snapshot, so the action may add or
            // remove entries without breaking the enumerator. The live dictionary would throw if
            // changed mid-loop.
            Dictionary<TKey, TValue> source = toAsyncContainors ? new Dictionary<TKey, TValue>(coreDataSet) : coreDataSet;
            foreach (var value in source.Values) {
                action(value);
            }
        }

        public void ForEach(Action<TKey> action, bool toAsyncContainors = false)
        {
            Dictionary<TKey, TValue> source = toAsyncContainors ? new Dictionary<TKey, TValue>(coreDataSet) : coreDataSet;
            foreach (var key in source.Keys) {
                action(key);
            }
        }

        public void ForEach(Action<KeyValuePair<TKey, TValue>> action, bool toAsyncContainors = false)
        {
            Dictionary<TKey, TValue> source = toAsyncContainors ? new Dictionary<TKey, TValue>(coreDataSet) : coreDataSet;
            foreach (var pair in source) {
                action(pair);
            }
        }

        /// <summary>
        /// Stops at the first pair the predicate accepts and reports whether any did.
        /// </summary>
        public bool ForEach(Predicate<KeyValuePair<TKey, TValue>> predicate, bool toAsyncContainors = false)
        {
            Dictionary<TKey, TValue> source = toAsyncContainors ? new Dictionary<TKey, TValue>(coreDataSet) : coreDataSet;
            foreach (var pair in source) {
                if(predicate(pair))
                    return true;
            }
            return false;
        }

        public bool ForEach(Predicate<TValue> predicate, bool toAsyncContainors = false)
        {
            Dictionary<TKey, TValue> source = toAsyncContainors ? new Dictionary<TKey, TValue>(coreDataSet) : coreDataSet;
            foreach (var value in source.Values) {
                if(predicate(value))
                    return true;
            }
            return false;
        }

        public bool ForEach(Predicate<TKey> predicate, bool toAsyncContainors = false)
        {
            Dictionary<TKey, TValue> source = toAsyncContainors ? new Dictionary<TKey, TValue>(coreDataSet) : coreDataSet;
            foreach (var key in source.Keys) {
                if(predicate(key))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Like the predicate GetValue, but it reports success separately, so a matching default
        /// value can be told apart from no match.
        /// </summary>
        public bool TryGetValue(Predicate<TValue> predicate, out TValue val)
        {
            foreach (var value in coreDataSet.Values) {
                if (predicate(value)) {
                    val = value;
                    return true;
                }
            }

            val = default(TValue);
            return false;
        }

        public bool Remove(TKey key)
        {
            return coreDataSet.Remove(key);
        }

        /// <summary>
        /// Removes only the first matching key. The key is removed after the loop, so the
        /// dictionary is not changed while it is being enumerated.
        /// </summary>
        public bool Remove(Predicate<TKey> condition)
        {
            var found = false;
            var targetKey = default(TKey);

            foreach(var item in coreDataSet.Keys) {
                if (condition(item)) {
                    found = true;
                    targetKey = item;
                    break;
                }
            }

            if (found)
                return coreDataSet.Remove(targetKey);
            return false;
        }

        public bool Remove(Predicate<KeyValuePair<TKey, TValue>> condition)
        {
            var found = false;
            var targetKey = default(TKey);

            foreach(var item in coreDataSet) {
                if (condition(item)) {
                    found = true;
                    targetKey = item.Key;
                    break;
                }
            }

            if (found)
                return coreDataSet.Remove(targetKey);
            return false;
        }

        /// <summary>
        /// Keys are gathered first and removed afterwards, keeping the dictionary unchanged during
        /// enumeration. All matches are removed.
        /// </summary>
        public void RemoveAll(Predicate<TKey> condition)
        {
            var keys = new List<TKey>();

            foreach(var item in coreDataSet.Keys) {
                if (condition(item)) {
                    keys.Add(item);
                }
            }

            for(int i = keys.Count - 1; i >= 0; i--) {
                coreDataSet.Remove(keys[i]);
            }
        }

        public void RemoveAll(Predicate<KeyValuePair<TKey, TValue>> condition)
        {
            var keys = new List<TKey>();

            foreach(var item in coreDataSet) {
                if (condition(item)) {
                    keys.Add(item.Key);
                }
            }

            for(int i = keys.Count - 1; i >= 0; i--) {
                coreDataSet.Remove(keys[i]);
            }
        }

        public T GetOwner<T>() where T : BaseObject
        {
            return owner as T;
        }

        public BaseObject GetOwner()
        {
            return owner;
        }

        protected virtual void OnAttached() {  }

        protected virtual void OnDettached() {  }

        /// <summary>
        /// Detaches whatever args contain and always reports true.
        /// </summary>
        bool OnDettachProcessor(params object[] args)
        {
            Dettach();
            return true;
        }

        /// <summary>
        /// OnDettached runs first, while owner and data are still present for subclasses to read.
        /// Then the data is cleared, the registry slot freed and owner reset.
        /// </summary>
        void Dettach()
        {
            OnDettached();
            Clear();

            // Only this processor's slot is freed; other processor types on the same owner stay.
            processors[owner].Remove(GetType().Name);
            owner = null;
        }

        /// <summary>
        /// Relies on the pool created by FindAttatchedProcessor, and the indexer overwrites any
        /// entry under the same type name. OnAttached runs last, so owner is already set.
        /// </summary>
        void Attach(BaseObject entity)
        {
            owner = entity;
            processors[entity][GetType().Name] = this;
            OnAttached();
        }
        #endregion
    }
}
