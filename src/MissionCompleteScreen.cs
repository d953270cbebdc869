/*
 * Fills a results panel from a MissionComplete, shows it, and then rewrites known English labels
 * to Chinese text, both in its own children and under NextButton's parent. It may finally request
 * an ad through AdsHandler. Show is the entry point: it copies the texts, icon and star
 * visibility, then activates the object. It hides NextButton when the title equals the name
 * MissionItemRepository reports for the last mission. The small helpers skip unassigned Text and
 * Image fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mission complete screen
/// </summary>
public class MissionCompleteScreen : MonoBehaviour
{
    public Text TitleLabel;
    public Text Objective1Description;
    public Text Objective2Description;
    public Text Objective3Description;
    public Image VehicleIcon;
    public Image Objective1Star;
    public Image Objective2Star;
    public Image Objective3Star;

    public Button NextButton;

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show(MissionComplete missionComplete)
    {
        // A null argument throws before any label changes, so the screen keeps its previous
        // content.
        if (missionComplete == null)
            throw new ArgumentNullException("missionComplete");

        UpdateLabel(TitleLabel, missionComplete.Title);
        UpdateLabel(Objective1Description, missionComplete.Objective1Description);
        UpdateLabel(Objective2Description, missionComplete.Objective2Description);
        UpdateLabel(Objective3Description, missionComplete.Objective3Description);
        UpdateSprite(VehicleIcon, missionComplete.VehicleIcon);

        SetImageState(Objective1Star, missionComplete.ShowObjective1Star);
        SetImageState(Objective2Star, missionComplete.ShowObjective2Star);
        SetImageState(Objective3Star, missionComplete.ShowObjective3Star);

        // Activating before compateUI runs matters, because GetComponentsInChildren without
        // includeInactive skips inactive objects, so an inactive screen would yield nothing to
        // relabel.
        gameObject.SetActive(true);

        // A new repository is made on each Show. The comparison below uses the English Title just
        // set, before compateUI rewrites any labels.
        var missionRepo = new MissionItemRepository();
        var lastMissionData = missionRepo.GetLastMission();

        Debug.Log("Last Mission : " + lastMissionData.MissionName);

        if (lastMissionData != null && missionComplete.Title == lastMissionData.MissionName)
        {
            if (NextButton != null)
            {
                // Once inactive, NextButton and its label are skipped by the child search in
                // compateUI, so its text is left unchanged.
                NextButton.gameObject.SetActive( false );
            }

        }

        compateUI ();

        ExitComp ();
    }

    /// <summary>
    /// These setters tolerate an unassigned Inspector field by leaving that part of the screen
    /// untouched.
    /// </summary>
    private void UpdateLabel(Text label, string message) {
		if(label != null) 
			label.text = message;
	}

	private void UpdateSprite(Image image, Sprite sprite) {
		if(image != null)
			image.sprite = sprite;
	}
    /// <summary>
    /// Toggles only the Image component, so a hidden star's GameObject stays active.
    /// </summary>
    private void SetImageState(Image image, bool isEnabled)
    {
        if (image != null)
        {
            image.enabled = isEnabled;
        }
    }


    /// <summary>
    /// Matches the exact current text. Within one object the later checks see the already rewritten
    /// text, so at most one replacement fires per object, and a later Show finds nothing left to
    /// match.
    /// </summary>
    public void compateUI() {
		// The result holds this object's own Transform as well as every active descendant.
		Transform[] top = 	transform.GetComponentsInChildren<Transform>();
		for(int i= 0;i < top.Length;i++){
			Debug.Log ("胜利界面"+top[i].name+i);
			if (top[i].GetComponent <Text>() != null) {
				Debug.Log ("文本"+top[i].GetComponent<Text> ().text);

				if (top[i].GetComponent<Text> ().text == "Finish!") {
					top[i].GetComponent<Text> ().text = "完成！";
				}

			}

		}

		// A second pass over the subtree of NextButton's parent, which holds the button and
		// mission labels. A text already rewritten in the first pass no longer matches here.
		Transform[] bot = 	NextButton.transform.parent.GetComponentsInChildren<Transform>();
		for (int j = 0; j < bot.Length; j++) {
			Debug.Log ("胜利界面1"+bot[j].name+j);
			if (bot[j].GetComponent <Text>() != null) {
				Debug.Log ("文本"+bot[j].GetComponent<Text> ().text);

				if (bot[j].GetComponent<Text> ().text == "Finish!") {
					bot[j].GetComponent<Text> ().text = "完成！";
				}
				// Font size is halved by integer division, e.g. 40 becomes 20 and 41 becomes 20.
				// Because the text is replaced at the same time, a later Show does not halve it
				// again.
				if (bot[j].GetComponent<Text> ().text == "HOME") {
					bot[j].GetComponent<Text> ().text = "主界面";
					bot[j].GetComponent<Text> ().fontSize = bot[j].GetComponent<Text> ().fontSize/2;
				}
				if (bot[j].GetComponent<Text> ().text == "NEXT") {
					bot[j].GetComponent<Text> ().text = "下一关";
					bot[j].GetComponent<Text> ().fontSize = bot[j].GetComponent<Text> ().fontSize/2;
				}
				if (bot[j].GetComponent<Text> ().text == "RETRY") {
					bot[j].GetComponent<Text> ().text = "重玩";
					bot[j].GetComponent<Text> ().fontSize = bot[j].GetComponent<Text> ().fontSize/2;
				}
				// This hides the parent of the matching Text, so the whole element holding the
				// label disappears, not just the text.
				if (bot[j].GetComponent<Text> ().text == "Rate Us") {
					bot[j].transform.parent.gameObject.SetActive (false);
				}
				if (bot[j].GetComponent<Text> ().text == "More Games") {
					bot[j].transform.parent.gameObject.SetActive (false);
				}

				// Mission 1 to Mission 20 and Bonus1 to Bonus8 map to numbered Chinese labels. The
				// Bonus texts have no space before the digit, so "Bonus 1" would not match.
				if (bot[j].GetComponent<Text> ().text == "Mission 1") {
					bot[j].GetComponent<Text> ().text = "关卡 1";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 2") {
					bot[j].GetComponent<Text> ().text = "关卡 2";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 3") {
					bot[j].GetComponent<Text> ().text = "关卡 3";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 4") {
					bot[j].GetComponent<Text> ().text = "关卡 4";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 5") {
					bot[j].GetComponent<Text> ().text = "关卡 5";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 6") {
					bot[j].GetComponent<Text> ().text = "关卡 6";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 7") {
					bot[j].GetComponent<Text> ().text = "关卡 7";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 8") {
					bot[j].GetComponent<Text> ().text = "关卡 8";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 9") {
					bot[j].GetComponent<Text> ().text = "关卡 9";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 10") {
					bot[j].GetComponent<Text> ().text = "关卡 10";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 11") {
					bot[j].GetComponent<Text> ().text = "关卡 11";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 12") {
					bot[j].GetComponent<Text> ().text = "关卡 12";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 13") {
					bot[j].GetComponent<Text> ().text = "关卡 13";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 14") {
					bot[j].GetComponent<Text> ().text = "关卡 14";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 15") {
					bot[j].GetComponent<Text> ().text = "关卡 15";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 16") {
					bot[j].GetComponent<Text> ().text = "关卡 16";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 17") {
					bot[j].GetComponent<Text> ().text = "关卡 17";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 18") {
					bot[j].GetComponent<Text> ().text = "关卡 18";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 19") {
					bot[j].GetComponent<Text> ().text = "关卡 19";
				}
				if (bot[j].GetComponent<Text> ().text == "Mission 20") {
					bot[j].GetComponent<Text> ().text = "关卡 20";
				}
				if (bot[j].GetComponent<Text> ().text == "Bonus1") {
					bot[j].GetComponent<Text> ().text = "特殊关卡1";
				}
				if (bot[j].GetComponent<Text> ().text == "Bonus2") {
					bot[j].GetComponent<Text> ().text = "特殊关卡2";
				}
				if (bot[j].GetComponent<Text> ().text == "Bonus3") {
					bot[j].GetComponent<Text> ().text = "特殊关卡3";
				}
				if (bot[j].GetComponent<Text> ().text == "Bonus4") {
					bot[j].GetComponent<Text> ().text = "特殊关卡4";
				}
				if (bot[j].GetComponent<Text> ().text == "Bonus5") {
					bot[j].GetComponent<Text> ().text = "特殊关卡5";
				}
				if (bot[j].GetComponent<Text> ().text == "Bonus6") {
					bot[j].GetComponent<Text> ().text = "特殊关卡6";
				}
				if (bot[j].GetComponent<Text> ().text == "Bonus7") {
					bot[j].GetComponent<Text> ().text = "特殊关卡7";
				}
				if (bot[j].GetComponent<Text> ().text == "Bonus8") {
					bot[j].GetComponent<Text> ().text = "特殊关卡8";
				}
			}

		}




	}

	/// <summary>
	/// Requests an ad through AdsHandler.Instance only when the static AdsHandler.GGInt string is
	/// "1", "2", "3" or "4". Any other value, null included, does nothing beyond the log line.
	/// </summary>
	public void ExitComp() {
		Debug.Log ("完成关卡AD");

		if (AdsHandler.GGInt == "1" || AdsHandler.GGInt == "2" || AdsHandler.GGInt == "3" || AdsHandler.GGInt == "4") {
			AdsHandler.Instance.AllGGTimeChaPin ();
		}
	}

}
