/*
 * Records how a JSON array maps to a .NET type: its element type, and whether the target is an
 * array or a list.
 */
using System;

internal struct ArrayMetadata
{
    private Type element_type;
    private bool is_array;
    private bool is_list;

    public Type ElementType
    {
        get
        {
            // An element type that was never set falls back to JsonData.
            if (element_type == null)
            {
                return typeof(JsonData);
            }
            return element_type;
        }
        set { element_type = value; }
    }

    public bool IsArray
    {
        get { return is_array; }
        set { is_array = value; }
    }

    public bool IsList
    {
        get { return is_list; }
        set { is_list = value; }
    }
}
