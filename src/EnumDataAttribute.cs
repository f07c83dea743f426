/*
 * Tags a serialized field with an enum type, stored in enumType for editor drawing code to read.
 */
using UnityEngine;
using System;

public class EnumDataAttribute : PropertyAttribute
{
    public Type enumType;

    public EnumDataAttribute(Type enumType)
    {
        this.enumType = enumType;
    }
}
