using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Image))]
/// <summary>
/// Bling effect for UI elements.
/// </summary>
public class ImageBling : MonoBehaviour {
	// Variables.
	protected Image 	_image;



	/// <summary>
	/// Angular rate in radians per second: one full pulse takes 2π / Speed seconds, about 6.3 s at
	/// 1, and at 0 the image holds Color2.
	/// </summary>
	[Tooltip ("How fast the image will change colors and alpha.")]
	public float 		Speed 		= 1;
	[Tooltip ("Color one")]
	public Color		Color1		= Color.white;
	[Tooltip ("Color two")]
	public Color 		Color2		= Color.white;

	/// <summary>
	/// Set everything up.
	/// </summary>
	void Awake () {
		_image = GetComponent<Image> ();
	}

	/// <summary>
	/// Update logic every frame.
	/// </summary>
	void Update () {
		// Determine if we should use up or down trend. This will allow the color to "pulse" rather than just snapping from one color to the other.
		float changeOverTimeAmount 	= (Mathf.Cos (Speed * Time.time) + 1) * .5f;

		// Update color, lerping from color 1 to color 2.
		_image.color						= Color.Lerp (Color1, Color2, changeOverTimeAmount);
	}
} // class ImageBling
