using UnityEngine;

public class TextureToAlphaArray : MonoBehaviour
{

	//Utility script that reads out the alpha of a texture to a float array

	public Texture2D tex;

	public float[] ConvertTextureArray(int texRes)
	{

		float[] writeArray;

		// Resizing a copy leaves the source texture asset unchanged.
		Texture2D readTex = Instantiate(tex);

		TextureScale.Bilinear(readTex, texRes, texRes);

		// One alpha value per pixel, in GetPixels order: rows starting from the bottom-left.
		Color[] pixels = readTex.GetPixels(0, 0, readTex.width, readTex.height);

		writeArray = new float[pixels.Length];

		for (int i = 0; i < writeArray.Length; i++)
		{
			writeArray[i] = pixels[i].a;
		}

		return writeArray;

	}

}
