// Stand-ins for the UnityEngine attributes the scripts use (SerializeField, HideInInspector,
// RequireComponent: AddComponent adds the required component first) and the enums
// SendMessageOptions and Space.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0;
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}

public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

public enum Space { World = 0, Self = 1 }
