/*
 * Enumerates eight element kinds, from scalars to vectors, quaternion and color.
 */
using System;

[Serializable]
public enum ArrayType
{
    Float,
    Int32,
    Bool,
    String,
    Vector2,
    Vector3,
    Quaternion,
    Color,
}
