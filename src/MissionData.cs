/*
 * A serializable record of one mission's texts, icons, and bonus and unlock flags, with value
 * equality. Equals and == compare the same six fields: the five texts and IsBonus. Two instances
 * differing only in VehicleIcon, MissionIcon or IsUnlocked therefore count as equal. GetHashCode
 * mixes the same six fields, so equal objects share a hash code.
 */
using System;
using UnityEngine;

/// <summary>
/// Mission data.
/// </summary>
[Serializable]
public class MissionData
{
    public string MissionName;
    public string MissionDescription;
    public string FirstObjectiveDescription;
    public string SecondObjectiveDescription;
    public string ThirdObjectiveDescription;
    public Sprite VehicleIcon;
    public Sprite MissionIcon;
    public bool IsBonus;
    /// <summary>
    /// IsUnlocked is outside equality, so code that must react to unlocking has to compare it
    /// separately.
    /// </summary>
    public bool IsUnlocked;

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">Object.</param>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        var other = obj as MissionData;
        // The cast to object makes this a plain reference test, so the overloaded == below is not
        // entered.
        if ((object)other == null)
            return false;

        return this.MissionName == other.MissionName
            && this.MissionDescription == other.MissionDescription
            && this.FirstObjectiveDescription == other.FirstObjectiveDescription
            && this.SecondObjectiveDescription == other.SecondObjectiveDescription
            && this.ThirdObjectiveDescription == other.ThirdObjectiveDescription
            && this.IsBonus == other.IsBonus;
    }


    /// <summary>
    /// Gets the hash code.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // Starts at 17, then for each field multiplies by 23 and adds that field's hash.
            // Unchecked lets the product wrap past int.MaxValue instead of throwing.
            int hash = 17;

            hash = hash * 23 + MissionName.GetHashCode();
            hash = hash * 23 + MissionDescription.GetHashCode();
            hash = hash * 23 + FirstObjectiveDescription.GetHashCode();
            hash = hash * 23 + SecondObjectiveDescription.GetHashCode();
            hash = hash * 23 + ThirdObjectiveDescription.GetHashCode();
            hash = hash * 23 + IsBonus.GetHashCode();

            return hash;
        }
    }

    public static bool operator ==(MissionData a, MissionData b)
    {
        // The same instance, or two nulls, are equal without reading any field. The object casts
        // that follow keep the null test from calling this operator again.
        if (object.ReferenceEquals(a, b))
            return true;

        if ((object)a == null || (object)b == null)
            return false;

        return a.MissionName == b.MissionName
            && a.MissionDescription == b.MissionDescription
            && a.FirstObjectiveDescription == b.FirstObjectiveDescription
            && a.SecondObjectiveDescription == b.SecondObjectiveDescription
            && a.ThirdObjectiveDescription == b.ThirdObjectiveDescription
            && a.IsBonus == b.IsBonus;
    }

    public static bool operator !=(MissionData a, MissionData b)
    {
        return !(a == b);
    }
}
