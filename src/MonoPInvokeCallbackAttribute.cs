/*
 * Declares an attribute that only marks a method; its constructor takes a callback type and keeps
 * nothing, so it adds no behavior.
 */
using System;

// "MonoPInvokeCallback" in C# functions called from unmanaged plugin code. This is needed for the "Play
// in editor" mode, which uses the mono backend.
// See https://developers.google.com/admob/unity/plugin#class_monopinvokecallbackattribute for details.
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}
