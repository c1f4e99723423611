/*
 * Two-level dictionary in which each first key maps to an inner dictionary; reading the indexer
 * with an unseen first key adds an empty inner dictionary, while the two-key ContainsKey only
 * reads.
 */
using System.Collections.Generic;
 
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
 	public new Dictionary<T2, T3> this[T1 key] 
    {
      get
      {
        if (!(this.ContainsKey(key)))
          this.Add(key, new Dictionary<T2, T3>());
        Dictionary<T2, T3> ret;
        this.TryGetValue (key, out ret);
        return ret;
      }
    }	
	
	public bool ContainsKey(T1 key1, T2 key2)
    {
		Dictionary<T2, T3> ret;
        this.TryGetValue (key1, out ret);
        // A missing first key leaves ret null, so this avoids adding an entry.
        if(ret == null) return false;
        return ret.ContainsKey(key2);
    }
}
