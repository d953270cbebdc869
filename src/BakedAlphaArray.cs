/*
 * Holds a square alpha mask as a flat float array and unpacks it into a texRes-by-texRes grid on
 * request.
 */
using UnityEngine;

public class BakedAlphaArray : MonoBehaviour {
	public float[] alphaShapeFlat;
	public bool convertToArray = false;
	public TextureToAlphaArray arraySetup;
	public int texRes = 10;
	public int GetSize() {
		return texRes;
	}

	public float[,] GetAlphaShape2D() {
		float[,] alph = new float[texRes, texRes];
		for (int x = 0; x < texRes; x++) {
			for (int y = 0; y < texRes; y++) {
				// The flat array is laid out by rows of y: with texRes 10, cell (3,2) reads index
				// 23, so the array needs at least texRes squared values.
				alph[x, y] = alphaShapeFlat[x + texRes * y];
			}

		}
		return alph;
	}
}
