/*
 * Random picks from a List, and alpha or colour changes for tk2d sprites and text meshes. Every
 * timed change goes through Tween. With a positive time, Tween applies the start value at once,
 * lets LeanTween drive the value on the object's GameObject, and calls the callback when it
 * completes. A time of zero or less applies the end value and calls the callback immediately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com
{
    public static class ListExtensions
    {
        public static T GetRandomItem<T>(this List<T> list)
        {
            // An empty list gives default(T); the int overload of Random.Range excludes its max,
            // so the index runs from 0 to Count-1.
            return list.Count == 0 ? default(T) : list[UnityEngine.Random.Range(0, list.Count)];
        }

        public static T RemoveRandomItem<T>(this List<T> list)
        {
            // There is no empty check here: on an empty list Random.Range gives 0 and the indexing
            // throws.
            var index = UnityEngine.Random.Range(0, list.Count);
            var item = list[index];
            list.RemoveAt(index);
            return item;
        }
    }

    /// <summary>
    /// Alpha and colour of tk2d sprites and text meshes, at once or tweened over a time.
    /// </summary>
    public static class Tk2dAlphaExtensions
    {
        public static void SetAlpha(this tk2dBaseSprite sprite, float alpha)
        {
            var color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }

        public static void SetAlpha(this tk2dBaseSprite sprite, float time, float alpha)
        {
            sprite.ChangeAlpha(time, sprite.color.a, alpha);
        }

        public static void ShowFromAlpha(this tk2dBaseSprite sprite, float time, Action callback = null)
        {
            sprite.ChangeAlpha(time, 0f, 1f, callback);
        }

        /// <summary>
        /// Fades from the current alpha, so a half-faded sprite fades out from there, while
        /// ShowFromAlpha always restarts at 0.
        /// </summary>
        public static void HideToAlpha(this tk2dBaseSprite sprite, float time, Action callback = null)
        {
            sprite.ChangeAlpha(time, sprite.color.a, 0f, callback);
        }

        public static void ChangeAlpha(this tk2dBaseSprite sprite, float time, float from, float to, Action callback = null)
        {
            Tween(sprite.gameObject, time, from, to, sprite.SetAlpha, callback);
        }

        public static void LerpColor(this tk2dBaseSprite sprite, float time, Color color)
        {
            var from = sprite.color;
            // Tween drives a factor from 0 to 1 and the start colour is captured once, so at 0.5
            // the colour, alpha included, is halfway between it and color.
            Tween(sprite.gameObject, time, 0f, 1f, a => sprite.color = Color.Lerp(from, color, a), null);
        }

        public static void SetAlpha(this tk2dTextMesh textMesh, float alpha)
        {
            var color = textMesh.color;
            color.a = alpha;
            textMesh.color = color;
        }

        public static void ShowFromAlpha(this tk2dTextMesh textMesh, float time, Action callback = null)
        {
            textMesh.ChangeAlpha(time, 0f, 1f, callback);
        }

        public static void HideToAlpha(this tk2dTextMesh textMesh, float time, Action callback = null)
        {
            textMesh.ChangeAlpha(time, textMesh.color.a, 0f, callback);
        }

        public static void ChangeAlpha(this tk2dTextMesh textMesh, float time, float from, float to, Action callback = null)
        {
            Tween(textMesh.gameObject, time, from, to, textMesh.SetAlpha, callback);
        }

        private static void Tween(GameObject target, float time, float from, float to, Action<float> apply, Action callback)
        {
            if (time <= 0f)
            {
                apply(to);
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            // Applying the start value first avoids a frame with the old value; for example,
            // ShowFromAlpha on an opaque sprite drops to 0 at once.
            apply(from);
            LeanTween.value(target, from, to, time).setOnUpdate(apply).setOnComplete(() =>
            {
                if (callback != null)
                {
                    callback();
                }
            });
        }
    }
}
