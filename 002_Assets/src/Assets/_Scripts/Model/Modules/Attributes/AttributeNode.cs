/*
 * One attribute definition row, with AttributeJsonData wrapping the rules list.
 */
using System.Collections.Generic;
public class AttributeJsonData
{
    public List<AttributeNode> rules;
}

[System.Serializable]
public class AttributeNode
{
    public int id;
    public string desc;
    public int type;
    public int parameter;
}
