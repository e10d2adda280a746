/*
 * Sets an Image's alpha on a 0-255 byte scale while keeping its colour; out-of-range values are
 * clamped, so 300 gives 255 and -5 gives 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.github.valrovia.MonsterHotkeys.Extensions
{
    internal static class ImageExtensions
    {
        public static void SetAlpha(this Image image, int value)
        {
            if (image == null)
            {
                return;
            }

            Color32 color = image.color;
            color.a = (byte)Mathf.Clamp(value, 0, 255);
            image.color = color;
        }
    }
}
