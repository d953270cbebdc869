/*
 * Tests the save layer. SaveSystem keeps mission, star, skin, skin pack and barrier progress, and
 * it must survive a second Init after ForgetProgress. Other tests cover the JSON and null file
 * wrappers, the text-file helper, the XML string extensions and the streaming-assets path
 * converter, which differs on WebGL. The last two tests cover a texture's alpha served as a 2D
 * brush shape and the image factories' defaults. Most tests start with SaveSystem.Init, which sets
 * up default progress with four missions, of which only the first is unlocked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Stubs;
using UnityEngine;
using WelbeVel.Data.Common;
using WelbeVel.Data.Images;
using WelbeVel.Data.JSON;
using WelbeVel.Data.UnityCommon;
using WelbeVel.ItemEditor;
using WelbeVel.Serialize;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void SaveSystem_ProgressSavedComesBackAfterANewLoad()
    {
        SaveSystem.Init();
        // A fresh Init writes no save key.
        Assert.False(PlayerPrefs.HasKey("SaveFileKey"));
        Assert.Equal(new[] { true, false, false, false }, SaveSystem.GetAllMissions().Select(m => m.IsUnlocked));

        // Stars are bit flags, so passing FirstStar | ThirdStar leaves the second star locked and
        // gives a total of 2.
        SaveSystem.UnlockStar("Parking", SaveSystem.FirstStar | SaveSystem.ThirdStar);
        SaveSystem.UnlockNextMission("Parking");
        SaveSystem.UnlockSkinByID("Bonus", "Loader");
        SaveSystem.UnlockSkinPackByIndex(2);
        // After the reload, barrier index 0 is expected to be unlocked once barrier ID 1 has been.
        SaveSystem.UnlockBarrierByID(1);

        ForgetProgress();
        // Everything asserted after this line has to come back from saved data, not from the calls
        // above.
        SaveSystem.Init();

        var parking = SaveSystem.GetMissionByID("Parking");
        Assert.True(parking.FirstStarUnlocked && !parking.SecondStarUnlocked && parking.ThirdStarUnlocked);
        Assert.Equal(2, SaveSystem.GetTotalStars());
        Assert.True(SaveSystem.GetMissionByIndex(1).IsUnlocked);
        Assert.Equal(new[] { "Loader" }, SaveSystem.GetSkinByID("Bonus").VehicleIDs);
        Assert.True(SaveSystem.GetSkinByID("Gold").IsOwned);
        Assert.True(SaveSystem.CheckIfBarrierIsUnlocked(SaveSystem.GetBarrierByIndex(0)));

        SaveSystem.Clear();
        // After Clear, Load reports that there is nothing to load.
        Assert.False(SaveSystem.Load());
    }

    [Fact]
    public void UnlockStar_CountsEachNewRegularStarOnce()
    {
        SaveSystem.Init();

        SaveSystem.UnlockStar("Parking", SaveSystem.FirstStar | SaveSystem.SecondStar);
        // Only the third star is new on the second call, so the total is 2 + 1 = 3, not 5.
        SaveSystem.UnlockStar("Parking", SaveSystem.FirstStar | SaveSystem.SecondStar | SaveSystem.ThirdStar);
        Assert.Equal(3, SaveSystem.GetTotalStars());

        // 7 sets all three star bits. The mission shows them as unlocked, but the total stays 3,
        // so this mission's stars are not added.
        SaveSystem.UnlockStar("Bonus Digging", 7);
        Assert.True(SaveSystem.GetMissionByID("Bonus Digging").ThirdStarUnlocked);
        Assert.Equal(3, SaveSystem.GetTotalStars());

        SaveSystem.SubtractStars(5);
        SaveSystem.AddStars(1);
        // 3 − 5 + 1 = −1: the total is not clamped at zero.
        Assert.Equal(-1, SaveSystem.GetTotalStars());
        // An unknown mission ID throws NullReferenceException instead of being ignored.
        Assert.Throws<NullReferenceException>(() => SaveSystem.UnlockStar("Nowhere", 1));
    }

    [Fact]
    public void UnlockNextMission_UnlocksOnlyTheMissionAfterTheOneDone()
    {
        SaveSystem.Init();

        // Finishing "Bulldozing" unlocks only index 3, so Bulldozing is at index 2 of the four
        // missions.
        SaveSystem.UnlockNextMission("Bulldozing");
        Assert.Equal(new[] { true, false, false, true }, SaveSystem.GetAllMissions().Select(m => m.IsUnlocked));

        SaveSystem.UnlockNextMission("Parking");
        // An unknown ID passed to UnlockNextMission changes nothing and does not throw.
        SaveSystem.UnlockNextMission("Nowhere");
        Assert.Equal(new[] { true, true, false, true }, SaveSystem.GetAllMissions().Select(m => m.IsUnlocked));
    }

    [Fact]
    public void UnlockSkin_PutsTheNewestVehicleFirst()
    {
        SaveSystem.Init();

        SaveSystem.UnlockSkinByID("Bonus", "Loader");
        // The skin at index 1 is "Bonus". The vehicle unlocked last is put first in VehicleIDs.
        SaveSystem.UnlockSkinByIndex(1, "Excavator");

        Assert.Equal(new[] { "Excavator", "Loader" }, SaveSystem.GetSkinByID("Bonus").VehicleIDs);
        Assert.Throws<NullReferenceException>(() => SaveSystem.UnlockSkinPackByID("Silver"));
        // An unknown pack ID throws NullReferenceException. Barrier index 1 is out of range, so
        // only one barrier exists.
        Assert.Throws<IndexOutOfRangeException>(() => SaveSystem.UnlockBarrierByIndex(1));
    }

    [Fact]
    public void BinaryFiles_AreWrittenAndReadInAProgramOfItsOwn()
    {
        // Runs BinaryFiles.dll as its own process in the test output folder and reads what it
        // prints.
        var run = Process.Start(new ProcessStartInfo("dotnet", "BinaryFiles.dll") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true });
        string output = run.StandardOutput.ReadToEnd();
        run.WaitForExit();

        // Output lines are trimmed and empty lines are dropped before the five expected lines are
        // compared.
        Assert.Equal(new[] { "4 Parking", "True", "True", "9", "True" }, output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
    }

    [Fact]
    public void FileWrappers_WriteAndReadAnObject()
    {
        var progress = new PlayerProgressData { TotalStars = 4, MissionProgressDatas = new[] { new MissionProgressData { ID = "Parking", SecondStarUnlocked = true } } };
        string path = Path.Combine(Application.persistentDataPath, "wrapper.test");

        var wrapper = new JSONWrapper();
        wrapper.Write(path, progress);
        var read = wrapper.Read<PlayerProgressData>(path);
        // The Type-based Read overload must give the same data as the generic one.
        var untyped = (PlayerProgressData)wrapper.Read(path, typeof(PlayerProgressData));

        Assert.Equal(4, read.TotalStars);
        Assert.True(read.MissionProgressDatas.Single().SecondStarUnlocked);
        Assert.Equal("Parking", untyped.MissionProgressDatas.Single().ID);
        File.Delete(path);

        var none = new NullWrapper();
        // NullWrapper throws on both Write and Read and leaves no file behind, since the JSON file
        // was deleted just above.
        Assert.Throws<NotImplementedException>(() => none.Write(path, progress));
        Assert.Throws<NotImplementedException>(() => none.Read<PlayerProgressData>(path));
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void ItemEditorDataReader_WritesAndReadsTextFiles()
    {
        // The arguments are the content, the file name, the folder and the extension, which yields
        // "readerTest.txt" in persistent data.
        ItemEditorDataReader.StringToFile("text", "readerTest", Application.persistentDataPath, "txt");
        Assert.Equal("text", ItemEditorDataReader.FileToString("readerTest", Application.persistentDataPath, "txt"));
        File.Delete(Path.Combine(Application.persistentDataPath, "readerTest.txt"));
    }

    [Fact]
    public void SerializeToString_TurnsAnObjectIntoXmlAndBack()
    {
        var skins = new List<SkinProgressData> { new SkinProgressData { ID = "Gold", IsOwned = true, VehicleIDs = new[] { "Loader" } } };

        string xml = skins.XmlSerializeToString();
        var back = xml.XmlDeserializeFromString<List<SkinProgressData>>();

        Assert.Equal("Gold", back.Single().ID);
        Assert.Equal(new[] { "Loader" }, back.Single().VehicleIDs);
        // Input that is not valid XML gives null instead of an exception.
        Assert.Null("<not xml".XmlDeserializeFromString<List<SkinProgressData>>());
    }

    [Fact]
    public void ConvertStreamAssetsPath_ReportsTheStreamingAssetsFile()
    {
        var owner = new GameObject("Loader").AddComponent<BakedAlphaArray>();
        var results = new List<string>();
        // The arguments are the file in StreamingAssets, the name for a copy and the owning
        // component.
        var converter = new ConvertStreamAssetsPath("data.json", "data", owner);
        converter.OnResult += (sender, args) => results.Add(args.Result);

        converter.GeneratePath();

        // On the default platform the result is reported during GeneratePath, as the
        // StreamingAssets path combined with the file name.
        Assert.Equal(new[] { Path.Combine(Application.streamingAssetsPath, "data.json") }, results);
        // An empty file name is rejected in the constructor.
        Assert.Throws<ArgumentNullException>(() => new ConvertStreamAssetsPath("", "data", owner));
    }

    [Fact]
    public void ConvertStreamAssetsPath_OnWebGLCopiesTheFileToPersistentData()
    {
        Host.Platform = RuntimePlatform.WebGLPlayer;
        Directory.CreateDirectory(Application.streamingAssetsPath);
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "web.json"), "{\"a\":1}");
        var owner = new GameObject("Loader").AddComponent<BakedAlphaArray>();
        var results = new List<string>();
        var converter = new ConvertStreamAssetsPath("web.json", "web", owner);
        converter.OnResult += (sender, args) => results.Add(args.Result);

        converter.GeneratePath();
        // On WebGL nothing is reported synchronously. The loop runs frames, with 1 ms sleeps, for
        // up to 10 s until a result arrives.
        Assert.Empty(results);
        for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < 10 && results.Count == 0;)
        {
            System.Threading.Thread.Sleep(1);
            Host.Frame();
        }

        string copy = Application.persistentDataPath + "/web";
        // The reported path is persistentDataPath + "/" + the second constructor argument, and the
        // file's text is copied there unchanged.
        Assert.Equal(new[] { copy }, results);
        Assert.Equal("{\"a\":1}", File.ReadAllText(copy));
        File.Delete(copy);
        File.Delete(Path.Combine(Application.streamingAssetsPath, "web.json"));
    }

    [Fact]
    public void TextureBrush_ServesTheTextureAlphaAsA2DShape()
    {
        var tex = new Texture2D(2, 2);
        // Unity's SetPixels fills rows from the bottom left, so these pixels are (0,0), (1,0),
        // (0,1) and (1,1). That makes alpha 0 in column x = 0 and 1 in column x = 1.
        tex.SetPixels(new[] { new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), new Color(1, 1, 1, 1) });
        var go = new GameObject("Brush");
        var converter = go.AddComponent<TextureToAlphaArray>();
        converter.tex = tex;
        var brush = go.AddComponent<BakedAlphaArray>();
        brush.texRes = 3;

        // Sampling the 2×2 alpha at resolution 3 gives 9 values.
        brush.alphaShapeFlat = converter.ConvertTextureArray(3);
        float[,] shape = brush.GetAlphaShape2D();

        Assert.Equal(9, brush.alphaShapeFlat.Length);
        for (int x = 0; x < 3; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                // Each column blends from alpha 0 to 1, so x = 0, 1, 2 gives 0, 0.5, 1 in every
                // row, checked to 4 decimal places.
                Assert.Equal(x / 2f, shape[x, y], 4);
            }
        }
        Assert.Equal(2, tex.width);
        // The texture keeps its size, and GetSize reports texRes.
        Assert.Equal(3, brush.GetSize());
    }

    [Fact]
    public void ImageFactories_GiveTheDefaultSpriteLocationAndNoInfo()
    {
        ISpriteLocation location = new ImageIDFactory().GetSpriteLocation();

        // The default sprite location serializes to the two default names, and both info factories
        // give null.
        Assert.Equal("{\"atlasName\":\"DEFAULT_ATLAS_NAME\",\"spriteName\":\"DEFAULT_SPRITE_NAME\"}", JsonUtility.ToJson(location));
        Assert.Null(new AtlasInfoFactory().GetAtlasInfo());
        Assert.Null(new SpriteInfoFactory().GetSpriteInfo());
        IAssetDatabase assets = new DummyAssetDatabase();
        // The dummy asset database calls only have to run without throwing.
        assets.SaveAssets();
        assets.Refresh();
    }
}
