using Stubs;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
    [Fact]
    public void SkinModifier_PutsOnTheSavedSkinInAMission()
    {
        var plain = new Material();
        var striped = new Material();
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
