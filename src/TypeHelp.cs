/*
 * Looks up a Type by name; Type.GetType returns null when none matches.
 */
using UnityEngine;
using System;

public class TypeHelp
{
    public static Type _GetType(string TypeName)
    {
        return Type.GetType(TypeName);
    }
}
