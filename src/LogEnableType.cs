/*
 * Bit flags naming which kinds of log output are enabled; values combine.
 */
using System;

[Flags]
public enum LogEnableType
{
    Log = 1,
    Assert = 2,
    Warning = 4,
    Error = 8,
    Exception = 16
}
