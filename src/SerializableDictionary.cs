using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Dictionary Unity can serialize: OnBeforeSerialize copies entries into m_keys and m_values in
/// enumeration order; OnAfterDeserialize rebuilds from them by index, then nulls both arrays.
/// </summary>
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
    [SerializeField]
    private TKey[] m_keys;
    [SerializeField]
    private TValue[] m_values;

    public SerializableDictionary()
    {
        
    }

    /// <summary>
    /// Indexer assignment instead of Add, so a repeated key overwrites rather than throws; capacity
    /// starts at the source count.
    /// </summary>
    public SerializableDictionary(IDictionary<TKey, TValue> dict) : base(dict.Count)
    {
        foreach (KeyValuePair<TKey, TValue> kvp in dict)
        {
            this[kvp.Key] = kvp.Value;
        }
    }

    public void CopyFrom(IDictionary<TKey, TValue> dict)
    {
        Clear();

        foreach (KeyValuePair<TKey, TValue> kvp in dict)
        {
            this[kvp.Key] = kvp.Value;
        }
    }

    public void OnAfterDeserialize()
    {
        // Missing or unequal-length arrays leave the current contents untouched instead of
        // mispairing keys and values.
        if (this.m_keys == null || this.m_values == null || this.m_keys.Length != this.m_values.Length)
        {
            return;
        }

        this.Clear ();
		
        for (int i = 0; i < this.m_keys.Length; i++)
        {
            // A key stored twice keeps its last value rather than throwing.
            this[this.m_keys[i]] = this.m_values[i];
        }
		
        this.m_keys = null;
        this.m_values = null;
    }
	
    public void OnBeforeSerialize()
    {
        this.m_keys = new TKey[base.Count];
        this.m_values = new TValue[base.Count];
        int index = 0;
		
        foreach (KeyValuePair<TKey, TValue> keyValuePair in this)
        {
            this.m_keys[index] = keyValuePair.Key;
            this.m_values[index] = keyValuePair.Value;
				
            index++;
        }
    }
}
