/*
 * Property attribute carrying a property name and an optional enum Type, which defaults to null.
 */
using UnityEngine;
using System;

public class LoadStringDataAttribute : PropertyAttribute {
    public string propertyName;
    public Type enumType;
    public LoadStringDataAttribute (string propertyName, Type enumType = null) {
        this.propertyName = propertyName;
        this.enumType = enumType;
    }
}
