/*
 * Turns a click on a UI button into an external action chosen by the inspector-set type: opening a
 * social page, a store listing or publisher search, or the platform achievements screen. Store
 * URLs are built by appending the Android ids to a fixed prefix.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SocialButton : MonoBehaviour, IPointerClickHandler
{
    public SocalType socalType;

    [Header("For Website and Rate only")]
    public string iOSGameID = string.Empty;
    public string iOSPublisherID = string.Empty;

    public string AndroidGameID = string.Empty;
    public string AndroidPublisherID = string.Empty;

    #region IPointerClickHandler implementation
    public void OnPointerClick(PointerEventData eventData)
    {
        switch (socalType)
        {
            case SocalType.Facebook:
                Application.OpenURL("https://www.facebook.com/ExampleStudio");
                break;
            case SocalType.Instagram:
                Application.OpenURL("https://instagram.com/example_studio/");
                break;
            case SocalType.Twitter:
                Application.OpenURL("https://twitter.com/examplestudio");
                break;
            case SocalType.Website:
                // Website maps to the publisher search, not to a site address.
                MoreGames();
                break;
            case SocalType.RateMe:
                Rate();
                break;
            case SocalType.Achievements:
                // Uses Unity's Social API, so what appears depends on the active platform.
                Social.ShowAchievementsUI();
                break;
        }
    }
    #endregion

    void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + AndroidGameID);
    }

    void MoreGames()
    {
        Application.OpenURL("market://search?q=pub:" + AndroidPublisherID);
    }

    /// <summary>
    /// Declared order fixes the serialized integer each inspector choice stores; reordering changes
    /// existing selections.
    /// </summary>
    public enum SocalType
    {
        Facebook,
        Instagram,
        Twitter,
        Website,
        RateMe,
        Achievements
    }
}
