/*
 * Writes a non-public instance field, found by name on the object's runtime type, through
 * reflection.
 */
using System;
using System.Reflection;

public static class ReflectionUtil
{
    public static void SetPrivateFiled(Object obj, string fieldName, Object value)
    {
        obj.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, value);
    }
}
