/*
 * Abstract base holding a key-value Store for subclasses to fill; the constructor creates it
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseLogger<K, V>
{
    protected Dictionary<K, V> Store { get; set; }



    public BaseLogger()
    {
        Store = new Dictionary<K, V>();
    }


}
