/*
 * Keeps a generic dictionary that Unity can serialize by mirroring it in parallel key and value
 * lists: _dictionary is the live store, OnBeforeSerialize copies it into the lists, and
 * OnAfterDeserialize rebuilds it from them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class UnityDictionary<TKey, TValue> : ISerializationCallbackReceiver
{
    [SerializeField]
    protected List<TKey> _keys = new List<TKey>(); //作为key的List

    [SerializeField]
    protected List<TValue> _values = new List<TValue>(); //作为value的List

    protected Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();



    public int Count
    {
        get
        {
            return _dictionary.Count;
        }
    }

    public TValue this[TKey key]
    {
        get
        {

            // A missing key reads as the type's default, such as null or 0, instead of throwing.
            if (!_dictionary.ContainsKey(key))
            {
                return default(TValue);
            }
            return _dictionary[key];
        }
        set
        {
            // Writes only the dictionary; the lists catch up at the next serialization, so GetKey
            // may return stale keys until then.
            _dictionary[key] = value;
        }
    }


    public List<TKey> GetKey()
    {
        return _keys;
    }

    /// <summary>
    /// 添加一个值
    /// </summary>
    public void Add(TKey key, TValue value)
    {
        // The dictionary is written first, so a duplicate key throws before either list changes.
        _dictionary.Add(key, value);
        _keys.Add(key);
        _values.Add(value);
    }

    /// <summary>
    /// 移除一个值
    /// </summary>
    public void Remove(TKey key)
    {
        _values.Remove(this[key]);
        _keys.Remove(key);
        _dictionary.Remove(key);
    }

    /// <summary>
    /// 是否存在Key
    /// </summary>
    public bool ContainsKey(TKey key)
    {
        return _dictionary.ContainsKey(key);
    }

    /// <summary>
    /// 反序列化时调用
    /// </summary>
    public void OnAfterDeserialize()
    {
        _dictionary = new Dictionary<TKey, TValue>();

        // Pairs entries up to the shorter list, so an extra key or value is dropped; a repeated
        // key throws.
        for (int i = 0; i != Math.Min(_keys.Count, _values.Count); i++)
        {
            _dictionary.Add(_keys[i], _values[i]);
        }

    }

    /// <summary>
    /// 序列化时被调用
    /// </summary>
    public void OnBeforeSerialize()
    {
        _keys.Clear();
        _values.Clear();

        foreach (KeyValuePair<TKey, TValue> kvp in _dictionary)
        {
            _keys.Add(kvp.Key);
            _values.Add(kvp.Value);
        }
    }
}
