// Stands in for Unity's Animator, Canvas, Texture2D, Sprite, Font and TextAnchor (blank assets, no drawing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Play and SetTrigger calls are recorded for the host to read.
    public class Animator : Behaviour
    {
        [NonSerialized] public List<string> played = new List<string>();
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => played.Add(stateName);
        public void SetTrigger(string name) => played.Add(name);
    }

    public sealed class Canvas : Behaviour
    {
        public bool pixelPerfect;
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Reads the size from PNG or JPEG data; other data gives Unity's 8x8 placeholder and false.
        internal bool LoadImage(byte[] data)
        {
            int w = 0, h = 0;
            int Be16(int i) => data[i] << 8 | data[i + 1];
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = Be16(16) << 16 | Be16(18);
                h = Be16(20) << 16 | Be16(22);
            }
            else if (data != null && data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 9 < data.Length && data[i] == 0xFF;)
                {
                    int m = data[i + 1];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) { h = Be16(i + 5); w = Be16(i + 7); break; }
                    i += 2 + Be16(i + 2);
                }
            }
            bool ok = w > 0 && h > 0;
            width = ok ? w : 8;
            height = ok ? h : 8;
            return ok;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
    }

    public class Font : Object { }

    /// <summary>
    /// Only MiddleLeft exists here; Unity's TextAnchor has nine values.
    /// </summary>
    public enum TextAnchor { MiddleLeft }
}
