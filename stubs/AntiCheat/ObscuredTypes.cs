// Stands in for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): plain
// serializable value holders that convert implicitly to and from their primitive, so every
// operator the game uses goes through the primitive. No in-memory obfuscation.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IFormattable
    {
        int value;
        public static implicit operator ObscuredInt(int v) { return new ObscuredInt { value = v }; }
        public static implicit operator int(ObscuredInt o) { return o.value; }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
    }

    [Serializable]
    public struct ObscuredFloat : IFormattable
    {
        float value;
        public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat { value = v }; }
        public static implicit operator float(ObscuredFloat o) { return o.value; }
        public override string ToString() { return value.ToString(); }
        public string ToString(string format, IFormatProvider provider) { return value.ToString(format, provider); }
    }

    [Serializable]
    public struct ObscuredDouble
    {
        double value;
        public static implicit operator ObscuredDouble(double v) { return new ObscuredDouble { value = v }; }
        public static implicit operator double(ObscuredDouble o) { return o.value; }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public struct ObscuredBool
    {
        bool value;
        public static implicit operator ObscuredBool(bool v) { return new ObscuredBool { value = v }; }
        public static implicit operator bool(ObscuredBool o) { return o.value; }
        public override string ToString() { return value.ToString(); }
    }

    public static class ObscuredString
    {
        const string Key = "ObscuredStandIn";

        /// <summary>XOR with a fixed key: applying it twice gives the text back.</summary>
        public static string EncryptDecrypt(string value)
        {
            char[] c = value.ToCharArray();
            for (int i = 0; i < c.Length; i++)
                c[i] = (char)(c[i] ^ Key[i % Key.Length]);
            return new string(c);
        }
    }
}
