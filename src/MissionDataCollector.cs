/*
 * Gathers mission results into a MissionComplete record and asks the HUD to show the completion
 * screen. Start caches sibling components from this GameObject, so CollectAndSend depends on Start
 * having run. Star states and descriptions are filled only when their sources exist; otherwise
 * those fields keep their defaults.
 */
using UnityEngine;

public class MissionDataCollector : MonoBehaviour
{
    StarManager sm;
    MissionManager mm;
    MissionManagerEvents mme;
    HudEvents he;

    // Use this for initialization
    void Start()
    {
        sm = GetComponent<StarManager>();
        mm = GetComponent<MissionManager>();
        mme = GetComponent<MissionManagerEvents>();
        he = GetComponent<HudEvents>();
    }

    public void CollectAndSend()
    {
        if (mme == null) return;
        MissionComplete mc = new MissionComplete();
        MissionData md = MissionInfoHandler.CurrentMissionData;
        if(sm != null)
        {
            mc.ShowObjective1Star = sm.StarOneState;
            mc.ShowObjective2Star = sm.StarTwoState;
            mc.ShowObjective3Star = sm.StarThreeState;
        }
        // Descriptions need both a MissionManager on this object and current mission data, while
        // title and icon need only the data.
        if (mm != null && md != null)
        {
            mc.Objective1Description = md.FirstObjectiveDescription;
            mc.Objective2Description = md.SecondObjectiveDescription;
            mc.Objective3Description = md.ThirdObjectiveDescription;
        }
        if(md != null)
        {
            mc.Title = md.MissionName;
            mc.VehicleIcon = md.VehicleIcon;
        }
        he.ShowMissionCompleteScreen(mc);
    }

}
