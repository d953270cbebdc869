// Stand-in for the UnityCar package's Wheel, with no vehicle physics: it keeps the material of the
// surface under it, as the package's ground check would set it.
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public PhysicMaterial physicMaterial;
}
