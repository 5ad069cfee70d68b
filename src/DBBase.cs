// マスターデータ格納部

using UnityEngine;
using System.Collections;

public class DBBase : MonoBehaviour {		

	/// <summary>
	/// Null is ignored; any other dictionary goes to SetDataInsert, which subclasses override to
	/// read their fields.
	/// </summary>
	public void SetData(IDictionary data) {
		if(data == null) {
			return;
		}
		SetDataInsert(data);
	}
	
	protected virtual void SetDataInsert(IDictionary data) {}

    /// <summary>
    /// Null maps to -1; otherwise the text form is parsed, so non-numeric text throws. The short
    /// and float versions follow the same rule.
    /// </summary>
    public int ConvertInt(object n)
    {
        if (n == null)
        {
            return -1;
        }
        return int.Parse(n.ToString());
    }

    public short ConvertShort(object n)
    {
        if (n == null)
        {
            return -1;
        }
        return short.Parse(n.ToString());
    }

    public float ConvertFloat(object n)
    {
        if (n == null)
        {
            return -1;
        }
        return float.Parse(n.ToString());
    }

}
