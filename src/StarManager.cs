/*
 * Tracks three star rewards that all start earned in Awake; OnStarFailed clears one by its 1-based
 * number, and OnMissionComplete logs all three states.
 */
using UnityEngine;

public class StarManager : MonoBehaviour
{
    bool star1 = false;
    bool star2 = false;
    bool star3 = false;

    public bool StarOneState
    {
        get
        {
            return star1;
        }
    }
    public bool StarTwoState
    {
        get
        {
            return star2;
        }
    }
    public bool StarThreeState
    {
        get
        {
            return star3;
        }
    }

    void Awake()
    {
        Init();
    }

    void Init()
    {
        star1 = star2 = star3 = true;
    }

    public void OnMissionComplete()
    {
        Debug.Log("Mission Complete, Star1: " + star1 + ", Star2: " + star2 + ", Star3: " + star3);
    }

   /// <summary>
   /// Numbers outside 1 to 3 are ignored, and a failed star stays false because Init only runs in
   /// Awake.
   /// </summary>
   public void OnStarFailed(int failedStar)
    {
        switch (failedStar)
        {
            case 1: star1 = false; break;
            case 2: star2 = false; break;
            case 3: star3 = false; break;
        }
    }
}
