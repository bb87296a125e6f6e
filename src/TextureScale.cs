/*
 * Maps each new pixel back onto the old grid so both corners line up, lerps across each of the two
 * rows, then down between them, and rebuilds the texture with the result.
 */
using System;
using UnityEngine;

/// <summary>
/// Resizes a texture in place, each new pixel blended from the four nearest old ones.
/// </summary>
public class TextureScale {
	static public void Bilinear(Texture2D tex, int newWidth, int newHeight) {
		Color[] src = tex.GetPixels();
		Color[] dst = new Color[newWidth * newHeight];
		int w = tex.width, h = tex.height;
		// For 2 to 3 pixels the ratio is 0.5, so the middle pixel blends both neighbours equally;
		// Max avoids dividing by zero for a new size of 1.
		float ratioX = (w - 1f) / Math.Max(newWidth - 1, 1), ratioY = (h - 1f) / Math.Max(newHeight - 1, 1);
		for (int y = 0; y < newHeight; y++) {
			int y0 = (int)(y * ratioY), y1 = Math.Min(y0 + 1, h - 1);
			float ty = y * ratioY - y0;
			for (int x = 0; x < newWidth; x++) {
				int x0 = (int)(x * ratioX), x1 = Math.Min(x0 + 1, w - 1);
				float tx = x * ratioX - x0;
				dst[y * newWidth + x] = Color.Lerp(Color.Lerp(src[y0 * w + x0], src[y0 * w + x1], tx), Color.Lerp(src[y1 * w + x0], src[y1 * w + x1], tx), ty);
			}
		}
		tex.Reinitialize(newWidth, newHeight);
		tex.SetPixels(dst);
		tex.Apply();
	}
}
