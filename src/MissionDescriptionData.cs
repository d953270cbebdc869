using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mission description data.
/// </summary>
[Serializable]
public class MissionDescriptionData {
	public string 	MissionDescription;
	public string 	FirstObjectiveDescription;
	public string 	SecondObjectiveDescription;
	public string   ThirdObjectiveDescription;
	public Sprite 	VehicleIcon;

	public MissionDescriptionData() { }

	/// <summary>
	/// Initializes a new instance of the <see cref="MissionDescriptionData"/> class.
	/// </summary>
	/// <param name="missionDescription">Mission description.</param>
	/// <param name="firstObjectiveDescription">First objective description.</param>
	public MissionDescriptionData(string missionDescription, string firstObjectiveDescription, string secondObjectiveDescription, string thirdObjectiveDescription, Sprite vehicleIcon) {
		MissionDescription 			= missionDescription;
		FirstObjectiveDescription 	= firstObjectiveDescription;
		SecondObjectiveDescription 	= secondObjectiveDescription;
		ThirdObjectiveDescription 	= thirdObjectiveDescription;
		VehicleIcon 				= vehicleIcon;
	}

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="obj">Object.</param>
	public override bool Equals(object obj) {
		if (obj == null) 
			return false;

		var other = obj as MissionDescriptionData;
		if ((object)other == null) 
			return false;

		// Unlike MissionData, the icon counts and there is no name. VehicleIcon goes through
		// UnityEngine.Object's ==, which matches only the same object, and a destroyed sprite
		// compares equal to null.
		return this.MissionDescription 			== other.MissionDescription 
			&& this.FirstObjectiveDescription 	== other.FirstObjectiveDescription 
			&& this.SecondObjectiveDescription 	== other.SecondObjectiveDescription
			&& this.ThirdObjectiveDescription 	== other.ThirdObjectiveDescription
			&& this.VehicleIcon == other.VehicleIcon;
	}


	/// <summary>
	/// Gets the hash code.
	/// </summary>
	public override int GetHashCode () {
		unchecked {
			int hash = 17;

			// All four strings and VehicleIcon must be non-null or this throws
			// NullReferenceException, while Equals treats nulls as ordinary values.
			hash = hash * 23 + MissionDescription.GetHashCode ();
			hash = hash * 23 + FirstObjectiveDescription.GetHashCode ();
			hash = hash * 23 + SecondObjectiveDescription.GetHashCode ();
			hash = hash * 23 + ThirdObjectiveDescription.GetHashCode ();
			hash = hash * 23 + VehicleIcon.GetHashCode ();

			return hash;
		}
	}

	public static bool operator ==(MissionDescriptionData a, MissionDescriptionData b) {
		if (object.ReferenceEquals(a, b)) 
			return true;

		if ((object)a == null || (object)b == null) 
			return false;

		// Repeats the Equals field list. Keep both in step so == and Equals agree.
		return a.MissionDescription 			== b.MissionDescription 
			&& a.FirstObjectiveDescription 		== b.FirstObjectiveDescription 
			&& a.SecondObjectiveDescription 	== b.SecondObjectiveDescription
			&& a.ThirdObjectiveDescription 		== b.ThirdObjectiveDescription
			&& a.VehicleIcon == b.VehicleIcon;
	}

	public static bool operator !=(MissionDescriptionData a, MissionDescriptionData b) {
		return !(a == b);
	}
} // class MissionDescriptionData

/// <summary>
/// Mission description view.
/// </summary>
public class MissionDescriptionView : MonoBehaviour {
	public Text 		MissionDescriptionLabel;
	public Text 		FirstObjectiveDescriptionLabel;
	public Text 		SecondObjectiveDescriptionLabel;
	public Text 		ThirdObjectiveDescriptionLabel;
	public Image 		VehicleIcon;
	public GameObject 	LockedImage;

	/// <summary>
	/// Compared by MissionData's value equality, not by reference.
	/// </summary>
	MissionData _data;

	/// <summary>
	/// Passes only the name, so _data must already be set.
	/// </summary>
	public void SetCurrentMission()
	{
		MissionInfoHandler.SetCurrentMission(_data.MissionName);
		Debug.Log("SetCurrentMission - " + _data.MissionName);
	}

	/// <summary>
	/// Updates the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public void UpdateData(object data) {
		// Anything other than a MissionData becomes null, and such a call changes nothing.
		var newData = data as MissionData;
		// Value comparison: an equal copy, or one differing only in icons, neither refreshes nor
		// sets the current mission again; a change of IsUnlocked refreshes the lock overlay.
		if(newData != null && (_data != newData || _data.IsUnlocked != newData.IsUnlocked)) {
			_data = newData;
			Refresh();
            // Runs after Refresh, so the labels already show the mission being made current.
            SetCurrentMission();
		}
	}

	/// <summary>
	/// Refresh the view.
	/// </summary>
	public void Refresh() {
		UpdateLabel(MissionDescriptionLabel, _data.MissionDescription);
		UpdateLabel(FirstObjectiveDescriptionLabel, _data.FirstObjectiveDescription);
		UpdateLabel(SecondObjectiveDescriptionLabel, _data.SecondObjectiveDescription);
		UpdateLabel(ThirdObjectiveDescriptionLabel, _data.ThirdObjectiveDescription);
		UpdateImage(VehicleIcon, _data.VehicleIcon);
		// The lock overlay is shown exactly when the mission is not unlocked.
		SetObjectState(LockedImage, !_data.IsUnlocked);
	}

	private void UpdateLabel(Text label, string message) {
		if(label != null) 
			label.text = message;
	}

	private void UpdateImage(Image image, Sprite sprite) {
		if(image != null)
			image.sprite = sprite;
	}

	private void SetObjectState(GameObject obj, bool isEnabled) {
		if(obj != null) 
			obj.SetActive(isEnabled);
	}
} // class MissionDescriptionView
