/*
 * Reflection member record, plus a parameterless factory delegate that returns IJsonWrapper.
 */
using System;
using System.Reflection;

internal struct PropertyMetadata
{
    public MemberInfo Info;
    public bool IsField;
    public Type Type;
}

public delegate IJsonWrapper WrapperFactory();
