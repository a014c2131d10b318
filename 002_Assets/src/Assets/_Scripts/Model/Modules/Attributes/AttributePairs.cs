/*
 * Maps attribute type to an integer value and changes it in place. A new instance starts with
 * every AttributeID at 0. The Copy methods clear it and keep only the types they are given. The
 * arithmetic methods walk AttributeIDList, so only keys that are AttributeID values change, and
 * each result is floored to an int.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttributePairs
{
    /// <summary>
    /// Count of AttributeID values, set by the static constructor.
    /// </summary>
    public static int MAX_COUNT;
	public static AttributeID[] AttributeIDList;

    public Dictionary<int, int> attributes;     // type, value

    /// <summary>
    /// AttributeIDList is filled by the static constructor, which runs before any instance is
    /// built.
    /// </summary>
    public AttributePairs()
    {
        attributes = new Dictionary<int, int>();
        foreach (AttributeID i in AttributeIDList)
        {
            attributes.Add((int)i, 0);
        }
    }

    static AttributePairs()
    {
		AttributeIDList = (AttributeID[])(System.Enum.GetValues(typeof(AttributeID)));
        MAX_COUNT = AttributeIDList.Length;
    }

    /// <summary>
    /// Adds value's entries into this one, but does nothing at all when the two dictionaries differ
    /// in size, even if their keys overlap.
    /// </summary>
    public void Add(AttributePairs value)
    {
        int count = attributes.Count;
        if (count != value.attributes.Count)
        {
            return;
        }

        foreach (AttributeID i in AttributeIDList)
        {
			if (attributes.ContainsKey((int)i) && value.attributes.ContainsKey((int)i))
            {
				attributes[(int)i] = Mathf.FloorToInt(attributes[(int)i] + value.attributes[(int)i]);
            }
        }
    }

    public void Subtract(AttributePairs value)
    {
        int count = attributes.Count;
        if (count != value.attributes.Count)
        {
            return;
        }

        foreach (AttributeID i in AttributeIDList)
        {
			if (attributes.ContainsKey((int)i) && value.attributes.ContainsKey((int)i))
            {
				attributes[(int)i] = Mathf.FloorToInt(attributes[(int)i] - value.attributes[(int)i]);
            }
        }
    }

    /// <summary>
    /// FloorToInt rounds down, not toward zero: 7 * 1.5 gives 10, while -7 * 1.5 gives -11.
    /// </summary>
    public void Multiple(float value)
    {
        foreach (AttributeID i in AttributeIDList)
        {
			if (attributes.ContainsKey((int)i))
            {
				attributes[(int)i] = Mathf.FloorToInt(attributes[(int)i] * value);
            }
        }
    }

    /// <summary>
    /// Scales only the types listed in affectedAttributes; each check is a linear search of that
    /// array.
    /// </summary>
    public void Multiple(float value, params int[] affectedAttributes)
    {
        foreach (AttributeID i in AttributeIDList)
        {
			if (attributes.ContainsKey((int)i) && System.Array.IndexOf(affectedAttributes, (int)i) >= 0)
            {
				attributes[(int)i] = Mathf.FloorToInt(attributes[(int)i] * value);
            }
        }
    }

    public void CleanUp()
    {
        // Keys are copied to a list first, since assigning through the indexer while enumerating
        // Keys would break the enumeration.
        foreach (int key in new List<int>(attributes.Keys))
        {
            attributes[key] = 0;
        }
    }

    /// <summary>
    /// Uses the indexer, so repeated types collapse into one zeroed entry; types at or below 0 are
    /// skipped.
    /// </summary>
    public void CopyTypesFrom(int[] attr_type)
    {
        attributes.Clear();
        foreach (int type in attr_type)
        {
			if (type > 0)
            {
                attributes[type] = 0;
            }
        }
    }

    /// <summary>
    /// Types at or below 0 are skipped with their values. A repeated positive type throws because
    /// Add is used, and attr_value must be at least as long as attr_type.
    /// </summary>
    public void CopyTypesAndValues(int[] attr_type, int[] attr_value)
    {
        attributes.Clear();
        var count = attr_type.Length;
        var type = 0;
        for(int i = 0; i < count; ++i) {
        	type = attr_type[i];
        	if(type > 0) {
            	attributes.Add(type, attr_value[i]);
        	}
        }
    }

    public void CopyTypesFrom(AttributePairs value)
    {
        attributes.Clear();
        foreach (int type in value.attributes.Keys)
        {
			if (type > 0)
            {
                attributes.Add(type, 0);
            }
        }
    }

    /// <summary>
    /// The constructor's default entries are replaced, so the clone holds exactly this instance's
    /// keys and values.
    /// </summary>
    public AttributePairs Clone()
    {
        AttributePairs clone = new AttributePairs();
        clone.attributes = new Dictionary<int, int>(attributes.Count);
        foreach (KeyValuePair<int, int> pair in attributes)
        {
            clone.attributes[pair.Key] = pair.Value;
        }
        return clone;
    }
}
