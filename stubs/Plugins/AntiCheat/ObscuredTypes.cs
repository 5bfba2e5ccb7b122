// Replacement of the CodeStage Anti-Cheat plug-in: the obscured types and ObscuredPrefs keep their values
// plainly (nothing is obscured or decoded); ObscuredPrefs stores them in PlayerPrefs.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        [SerializeField] int value;
        public static implicit operator ObscuredInt(int v) { return new ObscuredInt { value = v }; }
        public static implicit operator int(ObscuredInt v) { return v.value; }
        public static ObscuredInt operator ++(ObscuredInt v) { return v.value + 1; }
        public static ObscuredInt operator --(ObscuredInt v) { return v.value - 1; }
        public override string ToString() { return value.ToString(); }
        public override bool Equals(object o) { return o is ObscuredInt v && v.value == value || o is int i && i == value; }
        public override int GetHashCode() { return value; }
    }

    [Serializable]
    public struct ObscuredFloat
    {
        [SerializeField] float value;
        public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat { value = v }; }
        public static implicit operator float(ObscuredFloat v) { return v.value; }
        public override string ToString() { return value.ToString(); }
        public override bool Equals(object o) { return o is ObscuredFloat v && v.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
    }

    [Serializable]
    public struct ObscuredBool
    {
        [SerializeField] bool value;
        public static implicit operator ObscuredBool(bool v) { return new ObscuredBool { value = v }; }
        public static implicit operator bool(ObscuredBool v) { return v.value; }
        public override string ToString() { return value.ToString(); }
        public override bool Equals(object o) { return o is ObscuredBool v && v.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
    }

    [Serializable]
    public sealed class ObscuredString
    {
        [SerializeField] string value;
        public ObscuredString() { value = string.Empty; }
        ObscuredString(string v) { value = v; }
        public static implicit operator ObscuredString(string v) { return v == null ? null : new ObscuredString(v); }
        public static implicit operator string(ObscuredString v) { return v?.value; }
        public override string ToString() { return value; }
        public override bool Equals(object o) { return o is ObscuredString v && v.value == value; }
        public override int GetHashCode() { return value == null ? 0 : value.GetHashCode(); }
    }

    public static class ObscuredPrefs
    {
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static int GetInt(string key) { return PlayerPrefs.GetInt(key, 0); }
        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static bool GetBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static string GetString(string key) { return PlayerPrefs.GetString(key, string.Empty); }
        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
    }
}

namespace CodeStage.AntiCheat.Storage
{
    /// <summary>The storage namespace that Controller.cs imports; the prefs themselves are ObscuredTypes.ObscuredPrefs.</summary>
    static class StorageNamespace { }
}
