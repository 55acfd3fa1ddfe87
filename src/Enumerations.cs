/*
 * Target-layer flags and four path grid weight levels as byte enums.
 */
using System;

[Flags]
public enum TargetType : byte {
    Ground = 1,
    Air = 2
}

public enum PathGridWeight : byte {
    Block = 0,
    FalloffOne = 1,
    FalloffTwo = 2,
    FalloffThree = 3
}
