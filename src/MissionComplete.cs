/*
 * Holds the title, three objective texts, three star flags and vehicle icon that
 * MissionCompleteScreen.Show copies onto its labels and images. It does no checking of its own, so
 * null texts or a null icon pass through as given.
 */
using UnityEngine;

/// <summary>
/// Data shown on the mission complete screen
/// </summary>
public class MissionComplete
{
    public const string Default_Title = "GREAT JOB!";

    public string Title;
    public string Objective1Description;
    public bool ShowObjective1Star;
    public string Objective2Description;
    public bool ShowObjective2Star;
    public string Objective3Description;
    public bool ShowObjective3Star;
    public Sprite VehicleIcon;

    public MissionComplete() { }

    /// <summary>
    /// Chains to the full constructor with Default_Title. The title matters beyond display:
    /// MissionCompleteScreen compares it with the last mission's name to decide whether to hide the
    /// Next button.
    /// </summary>
    public MissionComplete(string objective1, string objective2, string objective3, Sprite vehicleIcon, bool showStar1, bool showStar2, bool showStar3)
        : this(Default_Title, objective1, objective2, objective3, vehicleIcon, showStar1, showStar2, showStar3)
    {
    }

    public MissionComplete(string title, string objective1, string objective2, string objective3, Sprite vehicleIcon, bool showStar1, bool showStar2, bool showStar3)
    {
        Title = title;
        Objective1Description = objective1;
        Objective2Description = objective2;
        Objective3Description = objective3;
        VehicleIcon = vehicleIcon;
        ShowObjective1Star = showStar1;
        ShowObjective2Star = showStar2;
        ShowObjective3Star = showStar3;
    }
}
