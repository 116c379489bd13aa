/*
 * Lets Unity store a Dictionary, which it cannot serialize directly. Before saving, the entries
 * are copied into parallel key and value arrays; after loading, the dictionary is rebuilt from
 * those arrays and the arrays are dropped. Closed, non-generic subclasses marked Serializable give
 * Unity concrete types to store.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public abstract class SerializableDictionary<K, V> : ISerializationCallbackReceiver
{
    [SerializeField]
    private K[] keys;
    [SerializeField]
    private V[] values;

    public Dictionary<K, V> dictionary;

    protected SerializableDictionary() { }

    /// <summary>
    /// The constructor is protected and the class is abstract, so instances come from this factory,
    /// which also creates the empty dictionary.
    /// </summary>
    public static T New<T>() where T: SerializableDictionary<K, V>, new() {
        var d = new T();
        d.dictionary = new Dictionary<K, V>();
        return d;
    }

    public void OnAfterDeserialize() {
        var c = keys.Length;
        dictionary = new Dictionary<K, V>(c);
        for (int i = 0; i < c; ++i) {
            // Assigning by index means a duplicate key keeps the value with the later array
            // position.
            dictionary[keys[i]] = values[i];
        }
        // The arrays are only needed during serialization; OnBeforeSerialize builds them again
        // from the dictionary.
        keys   = null;
        values = null;
    }

    public void OnBeforeSerialize() {
        int n = dictionary.Count;
        keys   = new K[n];
        values = new V[n];

        int i  = 0;
        foreach (var kvp in dictionary) {
            keys[i]   = kvp.Key;
            values[i] = kvp.Value;
            ++i;
        }
    }
}


[Serializable]
public class StringIntDictionary : SerializableDictionary<String, int> {
    
}

[Serializable]
public class GameObjectFloatDictionary : SerializableDictionary<GameObject, float> {
    
}
