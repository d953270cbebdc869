/*
 * Drives the garage's CarSelectionList, SkinButton and SkinModifier components through a scene
 * built in code, then checks what each one shows and what PlayerPrefs and the save record. Garage
 * builds three vehicles, each with a SkinModifier holding three one-material sets taken from the
 * shared _skins array. It then adds three skin buttons and the list itself, and runs one frame so
 * start-up code sees the wiring. Shown reads the first material on a vehicle's renderer, so the
 * tests compare it by reference with _skins to tell which set is on.
 */
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    /// <summary>
    /// Every vehicle gets these same three materials in the same order, so set s on any vehicle
    /// shows _skins[s] and can be checked by reference.
    /// </summary>
    private readonly Material[] _skins = { new Material(), new Material(), new Material() };
    private GameObject[] _vehicles;
    private SkinButton[] _buttons;
    private CarSelectionList _garage;

    private static GameObject Icon(string name)
    {
        return new GameObject(name);
    }

    /// <summary>The garage scene: the data's three vehicles with skins, a button per skin and the labels.</summary>
    private void Garage()
    {
        _vehicles = new GameObject[3];
        string[] names = { "Excavator", "Bulldozer", "Loader" };
        for (int i = 0; i < 3; i++)
        {
            _vehicles[i] = new GameObject(names[i]);
            // The vehicle stays inactive while its SkinModifier is added and filled, so its
            // activation code runs only when the object is turned back on below, with id, Mesh and
            // Materials already set.
            _vehicles[i].SetActive(false);
            var modifier = _vehicles[i].AddComponent<SkinModifier>();
            modifier.id = names[i];
            modifier.Mesh = _vehicles[i].GetComponent<MeshRenderer>();
            modifier.Materials = new SkinModifier.MaterialSet[3];
            for (int s = 0; s < 3; s++)
            {
                modifier.Materials[s] = new SkinModifier.MaterialSet { Materials = new[] { _skins[s] } };
            }
            _vehicles[i].SetActive(true);
        }
        _buttons = new SkinButton[3];
        for (int i = 0; i < 3; i++)
        {
            _buttons[i] = new GameObject("Skin" + i).AddComponent<SkinButton>();
            _buttons[i].LockedIcon = Icon("Locked");
            _buttons[i].UsedIcon = Icon("Used");
            _buttons[i].SelectedFrame = Icon("Selected");
            _buttons[i].UseButton = Icon("Use");
        }
        // The list object is kept inactive until its vehicles, buttons and labels are assigned, so
        // its activation code runs with all of them in place.
        var go = new GameObject("Garage");
        go.SetActive(false);
        _garage = go.AddComponent<CarSelectionList>();
        _garage.Vehicles = _vehicles;
        _garage.Buttons = _buttons;
        _garage.VehicleNameLabel = new GameObject("Name").AddComponent<Text>();
        _garage.SkinNotOwnedLabel = new GameObject("NotOwned").AddComponent<Text>();
        go.SetActive(true);
        // One frame lets start-up code run; after it the first vehicle is shown and its name is in
        // the label.
        Host.Frame();
    }

    private Material Shown(int vehicle)
    {
        return _vehicles[vehicle].GetComponent<MeshRenderer>().materials[0];
    }

    [Fact]
    public void CarSelectionList_ShowsOneVehicleAtATimeAndPreviewsSkinsUntilLeft()
    {
        Garage();
        // At start only the first vehicle is active, and only the first skin is unlocked and
        // marked used, so the not-owned label is hidden.
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(_vehicles, v => v.activeSelf));
        Assert.Equal("Excavator", _garage.VehicleNameLabel.text);
        Assert.False(_buttons[0].LockedIcon.activeSelf);
        Assert.True(_buttons[0].UsedIcon.activeSelf);
        Assert.True(_buttons[1].LockedIcon.activeSelf);
        Assert.True(_buttons[2].LockedIcon.activeSelf);
        Assert.False(_garage.SkinNotOwnedLabel.enabled);

        _garage.Next();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(_vehicles, v => v.activeSelf));
        Assert.Equal("Bulldozer", _garage.VehicleNameLabel.text);

        // Selecting a locked skin previews it on the current vehicle and shows the not-owned
        // label, yet PlayerPrefs still holds 0 for the Bulldozer, so a preview of an unowned skin
        // is not stored.
        _buttons[2].Select();
        Assert.True(_buttons[2].SelectedFrame.activeSelf);
        Assert.False(_buttons[0].SelectedFrame.activeSelf);
        Assert.True(_garage.SkinNotOwnedLabel.enabled);
        Assert.Same(_skins[2], Shown(1));
        Assert.Equal(0, PlayerPrefs.GetInt("SkinModifier_Bulldozer", -1));

        // Deactivating the garage puts the previewed vehicle back on set 0, the one stored for it.
        _garage.gameObject.SetActive(false);
        Assert.Same(_skins[0], Shown(1));
        Assert.Same(_skins[0], Shown(0));
    }

    [Fact]
    public void CarSelectionList_BonusSkinIsOwnedByEachVehicleItWasUnlockedForAndUseMarksItUsedInTheSave()
    {
        // The bonus skin is unlocked per vehicle ID: Bulldozer and Excavator get it and Loader
        // does not, which the last steps check by moving on to the third vehicle.
        SaveSystem.Init();
        SaveSystem.UnlockSkinByID("Bonus", "Bulldozer");
        SaveSystem.UnlockSkinByID("Bonus", "Excavator");
        Garage();
        Assert.False(_buttons[1].LockedIcon.activeSelf);

        _garage.Next();
        Assert.False(_buttons[1].LockedIcon.activeSelf);
        _buttons[1].Select();
        Assert.Same(_skins[1], Shown(1));
        // Selecting an owned skin writes its index to PlayerPrefs under SkinModifier_ plus the
        // vehicle id, here 1 for the Bulldozer.
        Assert.Equal(1, PlayerPrefs.GetInt("SkinModifier_Bulldozer", -1));

        // Use marks the skin used in the save; after Load only skin 1 carries IsUsed, so the
        // Default skin lost its flag.
        _buttons[1].Use();
        Assert.True(_buttons[1].UsedIcon.activeSelf);
        Assert.False(_buttons[0].UsedIcon.activeSelf);
        SaveSystem.Load();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(SaveSystem.GetAllSkins(), s => s.IsUsed));

        // Use on the third skin, still locked for this vehicle, leaves its used icon off; moving
        // on to the Loader, which has no bonus unlock, shows skin 1 locked and the not-owned
        // label.
        _buttons[2].Select();
        _buttons[2].Use();
        Assert.False(_buttons[2].UsedIcon.activeSelf);
        _garage.Next();
        Assert.True(_buttons[1].LockedIcon.activeSelf);
        Assert.True(_garage.SkinNotOwnedLabel.enabled);
    }

    [Fact]
    public void CarSelectionList_SwitchesVehiclesWhenTheSaveMarksNoSkinUsed()
    {
        SaveSystem.Init();
        // With the Default skin unflagged the save marks no skin used, and the garage must still
        // start and move between vehicles.
        SaveSystem.GetSkinByID("Default").IsUsed = false;
        SaveSystem.Save();
        Garage();
        Assert.Equal("Excavator", _garage.VehicleNameLabel.text);

        _buttons[1].Select();
        _garage.Next();
        Assert.Equal("Bulldozer", _garage.VehicleNameLabel.text);
        Assert.True(_buttons[1].LockedIcon.activeSelf);
    }

    [Fact]
    public void SkinModifier_PutsOnTheSavedSkinInAMission()
    {
        var plain = new Material();
        var striped = new Material();
        // The stored index 1 picks the second set, so the renderer gets both of its materials in
        // their order, not just the first.
        PlayerPrefs.SetInt("SkinModifier_Truck", 1);
        var truck = new GameObject("Truck");
        truck.SetActive(false);
        var skin = truck.AddComponent<SkinModifier>();
        skin.id = "Truck";
        skin.Mesh = truck.GetComponent<MeshRenderer>();
        skin.Materials = new[]
        {
            new SkinModifier.MaterialSet { Materials = new[] { plain } },
            new SkinModifier.MaterialSet { Materials = new[] { striped, plain } },
        };

        truck.SetActive(true);

        Assert.Equal(new[] { striped, plain }, skin.Mesh.materials);
    }
}
