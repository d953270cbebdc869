/// <summary>
/// Lets the terrain modifier cut terrain only while toggled into a zone, using
/// terrainSubtractFactor there and zero elsewhere, and hands each modified amount to the current
/// FlattenTarget while in the zone.
/// </summary>
public class BulldozerTerrainModifier : TerrainModifier
{
    private bool InZone = false;
    private FlattenTarget curTarget;

    public void ToggleInZone(bool state, FlattenTarget target = null)
    {
        InZone = state;
        curTarget = target;

        if (InZone)
        {
            subtractFactor = terrainSubtractFactor;
        }
        else
        {
            subtractFactor = 0f;
        }        
    }    

    protected override void OnTerrainModified(float amount)
    {
        if(InZone)
        {
            curTarget.GiveSand(amount);
        }                           
    }
}
