/*
 * Unity property attribute pairing a property path with one or more values and a tag for their
 * kind. Each constructor overload fixes Type from its parameter types and boxes the values into
 * Values. Only the enum overload sets EnumFlags; all others leave it false.
 */
using System;
using UnityEngine;

public class ShowValueAttribute : PropertyAttribute {
    public enum Types { String, Int, Boolean, Float, Enum }

    public string Path;

    public Types Type;

    public object[] Values;
    public readonly bool EnumFlags;

    public ShowValueAttribute(string path, bool value) {
        Path = path;
        Type = Types.Boolean;
        Values = new object[] {value};
    }

    public ShowValueAttribute(string path, params int[] intValues) {
        Path = path;
        Type = Types.Int;
        Values = Array.ConvertAll(intValues, a => (object) a);
    }

    public ShowValueAttribute(string path, params string[] stringValues) {
        Path = path;
        Type = Types.String;
        Values = Array.ConvertAll(stringValues, a => (object) a);
    }

    public ShowValueAttribute(string path, params float[] floatValues) {
        Path = path;
        Type = Types.Float;
        Values = Array.ConvertAll(floatValues, a => (object) a);
    }

    public ShowValueAttribute(string path, Type enumType, params object[] enumValues) {
        Path = path;
        Type = Types.Enum;
        Values = enumValues;
        // With inherit set to true, any FlagsAttribute found on the enum type gives a length above
        // zero, so a [Flags] enum makes EnumFlags true.
        EnumFlags = enumType.GetCustomAttributes(typeof(FlagsAttribute), true).Length > 0;
    }
}
