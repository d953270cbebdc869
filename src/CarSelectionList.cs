/*
 * Drives a skin picker shared by a set of vehicles. On each enable it reloads skin progress from
 * the save system, wires the skin buttons and reapplies the skin in use. Picking a button previews
 * that skin on every vehicle, but saves it only when the shown vehicle owns it; otherwise the last
 * owned choice is kept in resetSkinIndex and put back on disable. Changing the container index
 * shows one vehicle, updates its name label and recomputes ownership for each button. Buttons
 * pairs with _skins by index, and Vehicles pairs with _vehicleNames by index.
 */
using UnityEngine.UI;
using WelbeVel.ItemEditor;
using WelbeVel.UI.Container;

/// <summary>
/// Helper class to display and select a list of skin objects with additional
/// canvas buttons.
/// </summary>
public class CarSelectionList : GenericContainerBase<UnityEngine.GameObject>
{
    /// <summary>
    /// List of SkinButtons, matching the order of the skins.
    /// </summary>
    public SkinButton[] Buttons;

    /// <summary>
    /// List of vehicles to choose from.
    /// Every vehicle needs to have a <see cref="SkinModifier"/> component.
    /// </summary>
    public UnityEngine.GameObject[] Vehicles;

    public Text VehicleNameLabel;
    public Text SkinNotOwnedLabel;

    /// <summary>
    /// Entry i pairs with Buttons[i], and a button's ID is that i; null entries are skipped where
    /// checked.
    /// </summary>
    private SkinProgressData[] _skins;
    private string[] _vehicleNames;
    private PlayerDataItemRepository _repository;
    /// <summary>
    /// Name taken from _vehicleNames at the container index; CheckOwned compares skin VehicleIDs
    /// against it.
    /// </summary>
    private string _currentSelectedVehicle;
    /// <summary>
    /// Last button whose skin is in use or was owned when clicked; _highLighted is the last clicked
    /// button, owned or not.
    /// </summary>
    private SkinButton _selectedSkinButton;
    private SkinButton _highLighted;

    [UnityEngine.ContextMenu("ClearSaveSystem")]
    void ClearSaveSystem()
    {
        SaveSystem.Clear();
    }

    /// <summary>
    /// Sets the skin of all registered SkinModifiers.
    /// </summary>
    /// <param name="index">The skin index to set.</param>
    private void SetSkin(int index)
    {
        foreach (var vehicle in Vehicles)
        {
            // Every SkinModifier on each vehicle is set, hidden vehicles included, so switching
            // vehicles keeps the chosen skin.
            var skinModifiers = vehicle.GetComponents<SkinModifier>();
            foreach (var modifier in skinModifiers)
            {
                modifier.SetSkin(index);
            }
        }
    }

    /// <summary>
    /// Saves the skin of all registered SkinModifiers.
    /// </summary>
    /// <param name="index">The skin index to save.</param>
    private void SaveSkin(int index)
    {
        foreach (var vehicle in Vehicles)
        {
            var skinModifiers = vehicle.GetComponents<SkinModifier>();
            foreach (var modifier in skinModifiers)
            {
                modifier.SaveSkin(index);
            }
        }
        // PlayerPrefs is written to disk once, after every modifier has saved the index.
        UnityEngine.PlayerPrefs.Save();
    }

    void OnEnable()
    {
        // Must come first: the loop below reads _skins, which Init loads.
        Init();

        if (_repository == null)
        {
            _repository = new PlayerDataItemRepository();
        }

        if (_vehicleNames == null)
        {
            // Names are fetched once and reused on later enables and Refresh calls.
            _vehicleNames = _repository.GetAllVehicleNames();
        }

        for (int i = 0; i < _skins.Length; i++)
        {
            var btn = Buttons[i];
            var progress = _skins[i];
            if (btn != null && progress != null)
            {
                btn.SetID(i);
                // If several skins are marked used, the last one in order becomes the selected
                // button.
                if (progress.IsUsed)
                {
                    _selectedSkinButton = Buttons[i];
                }
                // Only complete packs get an owned state here; per-vehicle ownership is set in
                // ChangeIndex.
                if (progress.IsCompletePack)
                {
                    btn.SetOwnedState(progress.IsOwned);
                }
                btn.SetUsedState(progress.IsUsed);
                btn.SetSelectedState(progress.IsUsed);
            }
        }
        if (_selectedSkinButton != null)
        {
            // Re-picks the used skin, which applies it and, if owned by the current vehicle, saves
            // it and sets resetSkinIndex.
            OnSelectedChanged(_selectedSkinButton);
        }
        foreach (var btn in Buttons)
        {
            // Refresh re-runs this while enabled, so an earlier subscription is dropped first.
            btn.OnSelected -= OnSelectedChanged;
            btn.OnUsed -= OnUsedChanged;
            btn.OnSelected += OnSelectedChanged;
            btn.OnUsed += OnUsedChanged;
        }
    }

    void OnDisable()
    {
        foreach (var btn in Buttons)
        {
            btn.OnSelected -= OnSelectedChanged;
            btn.OnUsed -= OnUsedChanged;
        }

        // Reverts an unowned preview to the last owned skin; -1 means no button was ever picked.
        if (resetSkinIndex != -1)
        {
            SetSkin(resetSkinIndex);
        }
    }

    private void OnUsedChanged(SkinButton btn)
    {
        foreach (var b in Buttons)
        {
            b.SetUsedState(false);
        }
        btn.SetUsedState(true);

        // Clears IsUsed on each skin, marks the one whose index equals the button ID, then saves.
        for (int i = 0; i < _skins.Length; i++)
        {
            var skin = _skins[i];
            if (skin != null)
            {
                skin.IsUsed = false;
            }
            if (btn.ID == i)
            {
                skin.IsUsed = true;
            }
        }
        SaveSystem.Save();
    }
    int resetSkinIndex = -1;

    private void OnSelectedChanged(SkinButton btn)
    {
        foreach (var b in Buttons)
        {
            b.SetSelectedState(false);
        }
        // Ownership depends on _currentSelectedVehicle, so it is only right once ChangeIndex has
        // run.
        bool isOwned = CheckOwned(btn.ID);
        btn.SetSelectedState(true);
        btn.SetOwnedState(isOwned);
        if (SkinNotOwnedLabel != null)
        {
            SkinNotOwnedLabel.enabled = !isOwned;
        }

        // Applied even when not owned, so the player can preview it.
        SetSkin(btn.ID);
        _highLighted = btn;

        if (isOwned)
        {
            SaveSkin(btn.ID);

            _selectedSkinButton = btn;
            resetSkinIndex = btn.ID;
        }
        else if (_selectedSkinButton != null)
        {
            // Unowned pick: keep the last owned button's skin as the one OnDisable restores.
            resetSkinIndex = _selectedSkinButton.ID;
        }
    }

    protected override void ChangeIndex()
    {
        base.ChangeIndex();

        // Only handle the vehicle that is active
        if (Vehicles == null || Vehicles.Length == 0)
        {
            return;
        }

        foreach (var vehicle in Vehicles)
        {
            vehicle.SetActive(false);
        }
        // _index comes from the base container; Vehicles and _vehicleNames both need an entry at
        // it.
        Vehicles[_index].SetActive(true);
        _currentSelectedVehicle = _vehicleNames[_index];

        // Check if any other vehicle is the owner of this skin.
        for (int i = 0; i < _skins.Length; i++)
        {
            bool hasSkin = _skins[i] != null;
            SkinButton btn = Buttons[i];
            if (hasSkin && btn != null)
            {
                // Recomputed for every skin because per-vehicle ownership changes with the shown
                // vehicle.
                var ownedState = CheckOwned(i);
                btn.SetOwnedState(ownedState);
            }
        }

        if (SkinNotOwnedLabel != null && _selectedSkinButton != null)
        {
            SkinNotOwnedLabel.enabled = !CheckOwned(_selectedSkinButton.ID);
        }

        if (VehicleNameLabel != null && _vehicleNames != null)
        {
            VehicleNameLabel.text = _currentSelectedVehicle;
        }

        // Drops the clicked highlight and puts the selected owned skin back in place of any
        // preview.
        if (_highLighted != null)
        {
            _highLighted.SetSelectedState(false);
        }
        if (_selectedSkinButton != null)
        {
            SetSkin(_selectedSkinButton.ID);
        }
    }

    /// <summary>
    /// Determines if the given skin is owned by the current vehicle.
    /// </summary>
    /// <param name="index">The skin index.</param>
    /// <returns><c>true</c> if the skin is owned, otherwise <c>false</c>.</returns>
    private bool CheckOwned(int index)
    {
        var skinData = _skins[index];
        if (skinData != null)
        {
            // Complete packs use the stored flag; other skins are owned when the current vehicle
            // name is in VehicleIDs, e.g. {"A","B"} with "B" shown returns true, with "C" false.
            if (skinData.IsCompletePack)
            {
                return skinData.IsOwned;
            }

            var vehicleIds = skinData.VehicleIDs ?? new[] { System.String.Empty };
            foreach (var vehicleId in vehicleIds)
            {
                if (vehicleId == _currentSelectedVehicle)
                {
                    return true;
                }
            }
        }

        return false;
    }

    void Awake()
    {
        foreach (var s in Vehicles)
        {
            // Added in Vehicles order, which keeps the container index aligned with Vehicles and
            // _vehicleNames.
            Add(s);
        }
    }

    private void Init()
    {
        ResourceDatabase.Init();
        SaveSystem.Init();
        SaveSystem.Load();
        _skins = SaveSystem.GetAllSkins();
    }

    public void Refresh()
    {
        // Reloads save data and reapplies button states without disabling the object first.
        OnEnable();
    }
}
