/*
 * Shows a parking state by tinting the shared materials of a set of mesh renderers and toggling a
 * parking prompt, then reports the state through the base class event.
 */
using UnityEngine;

public class MeshRendererStateShow : BaseStateShow
{
    public MeshRenderer[] meshRenderer;
    public Color goodParkedColor = Color.green;
    public Color badParkedColor = Color.yellow;
    public Color notParkedColor = Color.red;
    public GameObject ParkingText;

    /// <summary>
    /// Resets only the colours; ParkingText is left as it is and no state change is reported.
    /// </summary>
    private void OnEnable()
    {
        SetParkSpotColor(notParkedColor);
        SetParkSpotSilouette(notParkedColor, 1);
    }

    public override void NoneState(params object[] parameters)
    {
        // Unlike the bad and good states, this one does not touch ParkingText.
        SetParkSpotColor(notParkedColor);
        ShowStateChanged(ShowState.None);
    }
    
    public override void BadState(params object[] parameters)
    {
        SetParkSpotColor(badParkedColor);
        ParkingText.SetActive(false);
        ShowStateChanged(ShowState.Bad);
    }    

    public override void GoodState(params object[] parameters)
    {
        SetParkSpotColor(goodParkedColor);
        ParkingText.SetActive(false);
        ShowStateChanged(ShowState.Good);
    }

    public void SetParkSpotColor(Color color)
    {        
        if (meshRenderer != null)
        {
            foreach (MeshRenderer renderer in meshRenderer)
            {
                // sharedMaterial edits the material asset itself, so every renderer using that
                // material changes colour too.
                renderer.sharedMaterial.SetColor("_Color", color);
                renderer.sharedMaterial.SetColor("_Color2", color);
                renderer.sharedMaterial.SetColor("_Color3", color);
            }
        }
    }

    public void SetParkSpotSilouette(Color silouette, float aplha)
    {        
        if (meshRenderer != null)
        {
            foreach (MeshRenderer renderer in meshRenderer)
            {
                // The multiplication scales all four channels, alpha included; a factor of 1
                // leaves the colour unchanged.
                renderer.sharedMaterial.SetColor("_Color3", silouette * aplha);
            }
        }
    }
}
