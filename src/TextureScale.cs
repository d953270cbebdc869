/*
 * Reads every source pixel before Resize and fills a new array by sampling the old grid at
 * fractional positions. It then resizes the texture, writes the array and calls Apply to upload
 * it.
 */
using UnityEngine;

/// <summary>
/// Resizes a texture in place, filtering its pixels bilinearly.
/// </summary>
public static class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		Color[] texColors = tex.GetPixels();
		Color[] newColors = new Color[newWidth * newHeight];
		int w = tex.width;
		int h = tex.height;
		// Maps the new grid onto the old one corner to corner.
		float ratioX = newWidth > 1 ? (w - 1f) / (newWidth - 1f) : 0f;
		// A target size of 1 gives ratio 0, which samples only row or column 0. For example, w 4
		// to newWidth 7 gives a ratio of 3/6 = 0.5.
		float ratioY = newHeight > 1 ? (h - 1f) / (newHeight - 1f) : 0f;

		for (int y = 0; y < newHeight; y++)
		{
			int yFloor = Mathf.FloorToInt(y * ratioY);
			int yCeil = Mathf.Min(yFloor + 1, h - 1);
			float yLerp = y * ratioY - yFloor;
			for (int x = 0; x < newWidth; x++)
			{
				int xFloor = Mathf.FloorToInt(x * ratioX);
				int xCeil = Mathf.Min(xFloor + 1, w - 1);
				// For example, at ratio 0.5 and x 3: position 1.5, xFloor 1, xCeil 2, xLerp 0.5.
				float xLerp = x * ratioX - xFloor;
				Color bottom = Color.Lerp(texColors[yFloor * w + xFloor], texColors[yFloor * w + xCeil], xLerp);
				Color top = Color.Lerp(texColors[yCeil * w + xFloor], texColors[yCeil * w + xCeil], xLerp);
				newColors[y * newWidth + x] = Color.Lerp(bottom, top, yLerp);
			}
		}

		tex.Resize(newWidth, newHeight);
		tex.SetPixels(newColors);
		tex.Apply();
	}
}
