/*
 * GUI drawing helpers and a texture button for immediate-mode OnGUI code. The DrawTexture variants
 * place a texture either by its top-left corner or by its center, at native or given size.
 * GUIButton turns mouse input into a single "released" result while drawing its normal or pressed
 * texture.
 */
using System.Collections;
using UnityEngine;

namespace Lantevan.BannerAd
{
    public static class GUISupport
    {
        /// <summary>
        /// Waits the given number of seconds, then until waitFor returns true, then lowers
        /// GUI.color alpha by 0.1 each frame. Fading from 1 therefore takes about ten frames, with
        /// alpha clamped at 0.
        /// </summary>
        public static IEnumerator FadeInAndOut(float seconds, System.Func<bool> waitFor)
        {
            float alpha = 1.0f;

            float timeCount = 0.0f;
            while (timeCount < seconds)
            {
                timeCount += Time.deltaTime;
                yield return 0;
            }

            while (!waitFor())
            {
                yield return 0;
            }
            // Fade out the ad
            while (alpha > 0.0f)
            {
                alpha -= 0.1f;

                if (alpha < 0.0f)
                {
                    alpha = 0.0f;
                }

                GUI.color = new Color(1.0f, 1.0f, 1.0f, alpha);
                yield return 0;
            }
        }

        public static GUIButton CreateGUIButton()
        {
            return new GUIButton();
        }

        public static void DrawTexture(Texture2D tex, float x, float y, float scale = 1.0f)
        {
            // Draws at the texture's own size multiplied by scale, with (x, y) as the top-left
            // corner.
            GUI.DrawTexture(new Rect(x, y, tex.width * scale, tex.height * scale), tex);
        }

        public static void DrawTexture(Texture2D tex, float x, float y, float width, float height, float scale = 1.0f)
        {
            GUI.DrawTexture(new Rect(x, y, width * scale, height * scale), tex);
        }

        /// <summary>
        /// Centers the texture on (midx, midy). For a 40-wide texture at midx 100 with scaleX 1,
        /// the rect starts at x 80.
        /// </summary>
        public static void DrawTextureMiddle(Texture2D tex, float midx, float midy, float scaleX = 1.0f, float scaleY = 1.0f)
        {
            float width = tex.width * scaleX;
            float height = tex.height * scaleY;
            GUI.DrawTexture(new Rect(midx - width / 2, midy - height / 2, width, height), tex);
        }

        public static void DrawTextureMiddleWithSize(Texture2D tex, float midx, float midy, float width, float height, float scale = 1.0f)
        {
            width *= scale;
            height *= scale;
            GUI.DrawTexture(new Rect(midx - width / 2, midy - height / 2, width, height), tex);
        }
    }

    /// <summary>
    /// Tracks one press at a time. A press starts only on the frame the mouse goes down inside the
    /// rect, and dragging out cancels it. The button returns true once, on the frame the mouse is
    /// released after a press that stayed inside.
    /// </summary>
    public class GUIButton
    {
        private bool _pressed = false;

        public GUIButton()
        {
        }

        /// <summary>
        /// The hit area is the normal texture's size; edges are excluded because the comparisons
        /// are strict.
        /// </summary>
        public bool OnGUI(Texture2D normal, Texture2D press, float x, float y)
        {
            Texture2D cur = normal;

            if (Input.GetMouseButton(0))
            {
                float tx = Input.mousePosition.x;
                // Input measures y from the bottom and GUI from the top, so y is flipped. The
                // inverse GUI matrix maps screen pixels into the same scaled coordinates as x and
                // y.
                float ty = Screen.height - Input.mousePosition.y;
                Vector3 point = GUI.matrix.inverse.MultiplyPoint(new Vector3(tx, ty, 1.0f));
                tx = point.x;
                ty = point.y;
                if (tx > x && tx < x + normal.width && ty > y && ty < y + normal.height)
                {
                    if (!_pressed && Input.GetMouseButtonDown(0))
                    {
                        _pressed = true;
                    }

                    cur = press;
                }
            }

            bool released = false;
            if (_pressed)
            {
                // The button-up check runs before the cancel check. On the release frame
                // GetMouseButton is false, so cur is normal, but released has already been set.
                // Because the first call clears _pressed, a second OnGUI call in the same frame
                // returns false.
                if (Input.GetMouseButtonUp(0))
                {
                    _pressed = false;
                    released = true;
                }
                if (cur == normal)
                {
                    _pressed = false;
                }
            }

            GUI.DrawTexture(new Rect(x, y, cur.width, cur.height), cur);

            return released;
        }

        /// <summary>
        /// Same logic as the overload above, but hit-testing and drawing use the given width and
        /// height instead of the texture's size.
        /// </summary>
        public bool OnGUI(Texture2D normal, Texture2D press, float x, float y, float w, float h)
        {
            Texture2D cur = normal;

            if (Input.GetMouseButton(0))
            {
                float tx = Input.mousePosition.x;
                float ty = Screen.height - Input.mousePosition.y;
                Vector3 point = GUI.matrix.inverse.MultiplyPoint(new Vector3(tx, ty, 1.0f));
                tx = point.x;
                ty = point.y;

                if (tx > x && tx < x + w && ty > y && ty < y + h)
                {
                    if (!_pressed && Input.GetMouseButtonDown(0))
                    {
                        _pressed = true;
                    }

                    cur = press;
                }
            }

            bool released = false;
            if (_pressed )
            {
                if (Input.GetMouseButtonUp(0))
                {
                    _pressed = false;
                    released = true;
                }
                if (cur == normal)
                {
                    _pressed = false;
                }
            }

            GUI.DrawTexture(new Rect(x, y, w, h), cur);

            return released;
        }
    }
}
