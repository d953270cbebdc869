/*
 * Spawns the first prefab at start. When the button named by vehicleNames[i] is pressed, it
 * destroys the current vehicle and spawns prefab i. The arrays are matched by index, so
 * vehiclePrefabs needs at least as many entries as vehicleNames.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class UIVehicleSpawnTester : MonoBehaviour
{
    GameObject spawnedVehicle;
    public GameObject[] vehiclePrefabs;
    public VehicleInputs[] vehicleNames;

	// Use this for initialization
	void Start ()
    {
        spawnedVehicle = Instantiate(vehiclePrefabs[0]);
    }
	
	// Update is called once per frame
	void Update ()
    {
        for (int i = 0; i < vehicleNames.Length; ++i)
        {
            if (CrossPlatformInputManager.GetButtonDown(vehicleNames[i].ToString()))
            {
                Destroy(spawnedVehicle);
                spawnedVehicle = Instantiate(vehiclePrefabs[i]);
            }
        }
    }
}
