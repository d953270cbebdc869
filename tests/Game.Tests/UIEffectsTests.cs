/*
 * Tests small UI effect components, each on a bare GameObject, stepped with Host.Frame at fixed
 * deltas and checked through their public fields. Components that read their fields on start are
 * added to an inactive object and activated after the fields are set.
 */
using System.Collections.Generic;
using DG.Tweening;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UIEffectsTests : GameTest
{
    private static Sprite NewSprite()
    {
        return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
    }

    [Fact]
    public void SwipeInformationAnimation_PlaysLeftThenRightHandThenHidesThePanel()
    {
        var panel = new GameObject("Swipe");
        // Inactive until both hands and both sprites are assigned.
        panel.SetActive(false);
        var swipe = panel.AddComponent<SwipeInformationAnimation>();
        swipe.LeftHand = new GameObject("Left").AddComponent<Image>();
        swipe.RightHand = new GameObject("Right").AddComponent<Image>();
        swipe.Frame1 = NewSprite();
        swipe.Frame2 = NewSprite();
        panel.SetActive(true);
        Assert.False(swipe.LeftHand.enabled || swipe.RightHand.enabled);

        // At 0.125 s a frame: the left hand shows Frame1 at 0.75 s and Frame2 at 0.875 s, and both
        // hands are hidden by 2.25 s. The right hand shows at 2.625 s, the panel is still active
        // at 4.125 s and is hidden at 4.25 s.
        Host.Frames(6, 0.125f);
        Assert.True(swipe.LeftHand.enabled);
        Assert.Same(swipe.Frame1, swipe.LeftHand.sprite);
        Host.Frame(0.125f);
        Assert.Same(swipe.Frame2, swipe.LeftHand.sprite);
        Host.Frames(11, 0.125f);
        Assert.False(swipe.LeftHand.enabled);
        Assert.False(swipe.RightHand.enabled);
        Host.Frames(3, 0.125f);
        Assert.True(swipe.RightHand.enabled);
        Host.Frames(12, 0.125f);
        Assert.True(panel.activeSelf);
        Host.Frame(0.125f);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void ArrowTutorial_FinishesAfterTheSliderIsHeldOffCentreThenShowsTheNextArrow()
    {
        // The ShowTutorial object must exist, since without it the arrow hides itself, as the next
        // test shows.
        new GameObject("Tutorial").AddComponent<ShowTutorial>();
        var slider = new GameObject("Slider").AddComponent<ArcadeSlider>();
        var next = new GameObject("Next");
        next.SetActive(false);
        var arrow = new GameObject("Arrow").AddComponent<ArrowTutorial>();
        arrow.ArcadeSlider = slider;
        arrow.MaxTime = 1f;
        arrow.NextArrow = new[] { next };
        var finished = new List<bool>();
        arrow.FinishedEvent.AddListener(finished.Add);

        // 2 s with the slider at its centre value does not finish the tutorial.
        Host.Frames(20, 0.1f);
        Assert.Empty(finished);

        // Held at 0.9 for 11 x 0.1 s = 1.1 s, past MaxTime 1, the arrow reports true, activates
        // the next arrow and hides itself.
        slider.value = 0.9f;
        Host.Frames(11, 0.1f);
        Assert.Equal(new[] { true }, finished);
        Assert.True(next.activeSelf);
        Assert.False(arrow.gameObject.activeSelf);
    }

    [Fact]
    public void ArrowTutorial_StaysHiddenWithoutShowTutorial()
    {
        var arrow = new GameObject("Arrow").AddComponent<ArrowTutorial>();
        arrow.ArcadeSlider = new GameObject("Slider").AddComponent<ArcadeSlider>();

        Host.Frame();

        Assert.False(arrow.gameObject.activeSelf);
    }

    [Fact]
    public void ImageBling_PulsesBetweenItsColours()
    {
        var bling = new GameObject("Bling").AddComponent<ImageBling>();
        bling.Color1 = Color.red;
        bling.Color2 = Color.green;
        var image = bling.GetComponent<Image>();

        // At almost zero time the image is at Color2, fully green.
        Host.Frame(0.001f);
        Assert.Equal(1f, image.color.g, 2);
        // After 100 x pi/100 = pi seconds it has moved all the way to Color1, red with no green.
        Host.Frames(100, Mathf.PI / 100f);
        Assert.Equal(1f, image.color.r, 2);
        Assert.Equal(0f, image.color.g, 2);
    }

    [Fact]
    public void TweenYoyo_MovesToTheOffsetAndBackForever()
    {
        var go = new GameObject("Arrow");
        go.transform.localPosition = new Vector3(1f, 2f, 0f);
        go.SetActive(false);
        var yoyo = go.AddComponent<TweenYoyo>();
        yoyo.EaseType = Ease.Linear;
        go.SetActive(true);

        var heights = new List<float>();
        // Sampled every 0.5 s with a linear ease: y rises from 2 to 3 at 1 s, falls back to 2 at 2
        // s and repeats, while x keeps its 1.
        for (int i = 0; i < 8; i++)
        {
            Host.Frame(0.5f);
            heights.Add((float)System.Math.Round(go.transform.localPosition.y, 3));
        }
        Assert.Equal(new[] { 2.5f, 3f, 2.5f, 2f, 2.5f, 3f, 2.5f, 2f }, heights);
        Assert.Equal(1f, go.transform.localPosition.x);
    }

    [Fact]
    public void MeshRendererStateShow_ColoursTheSpotAndReportsTheState()
    {
        var go = new GameObject("Spot");
        // Inactive until the renderer, the text and the listener are set, since activation already
        // colours the silhouette red.
        go.SetActive(false);
        var show = go.AddComponent<MeshRendererStateShow>();
        var material = new Material();
        var renderer = new GameObject("Mesh").AddComponent<MeshRenderer>();
        renderer.sharedMaterial = material;
        show.meshRenderer = new[] { renderer };
        show.ParkingText = new GameObject("ParkingText");
        var states = new List<ShowState>();
        show.OnShowStateChanged.AddListener(states.Add);
        go.SetActive(true);
        Assert.Equal(Color.red, material.GetColor("_Color3"));

        // Good sets _Color green and hides the parking text, Bad sets _Color2 yellow, and None
        // sets _Color back to red. Each call raises its state once, in order.
        show.GoodState();
        Assert.Equal(Color.green, material.GetColor("_Color"));
        Assert.False(show.ParkingText.activeSelf);
        show.BadState();
        Assert.Equal(Color.yellow, material.GetColor("_Color2"));
        show.NoneState();
        Assert.Equal(Color.red, material.GetColor("_Color"));
        Assert.Equal(new[] { ShowState.Good, ShowState.Bad, ShowState.None }, states);

        // Every channel of the colour, alpha included, is scaled by the factor, so white at 0.5
        // gives (0.5, 0.5, 0.5, 0.5).
        show.SetParkSpotSilouette(Color.white, 0.5f);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), material.GetColor("_Color3"));
    }

    [Fact]
    public void TextDisplayReferencer_ShowsTheTextItIsGiven()
    {
        var display = new GameObject("Display").AddComponent<TextDisplayReferencer>();
        display.TextDisplay = display.gameObject.AddComponent<Text>();

        ((IDisplayTextSetter)display).SetDisplay("42 m");

        // Called through IDisplayTextSetter; the text passes through unchanged.
        Assert.Equal("42 m", display.TextDisplay.text);
    }

    [Fact]
    public void UISwitcher_BuildsTheDriveAndOperatePanelsForTheControlType()
    {
        // The switcher finds this panel by its VehicleUIPanel tag and builds its panels under it.
        var panel = new GameObject("VehicleUI") { tag = "VehicleUIPanel" };
        var switcher = new GameObject("Switcher").AddComponent<UISwitcher>();
        switcher.drivePanel = new GameObject("Drive");
        switcher.operatePanel = new GameObject("Operate");

        // Drive and operate panels both appear for this type. Counts are read after a frame, so
        // the panels removed by the previous call have gone.
        switcher.SetControlType(VehicleControlType.DrivableAndOpperatable);
        Host.Frame();
        Assert.Equal(2, panel.transform.childCount);

        switcher.SetControlType(VehicleControlType.Opperatable);
        Host.Frame();
        Assert.Equal(1, panel.transform.childCount);
        // The copy's name starts with the source panel's name, which identifies the operate panel.
        Assert.StartsWith("Operate", panel.transform.GetChild(0).name);

        // NotControllable leaves the panel with no children.
        switcher.SetControlType(VehicleControlType.NotControllable);
        Host.Frame();
        Assert.Equal(0, panel.transform.childCount);
    }
}
