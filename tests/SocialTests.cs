/*
 * Tests HKSocial and HKFreePointButton in the Map scene, each starting from a fresh scene set up
 * by SceneTest. Most tests call Build, which attaches the social component with an offerwall,
 * activates it and runs one frame before any check. Age gating and event parameters are set on the
 * shared singleton before the code under test runs.
 */
using System.Collections.Generic;
using Analytics;
using UnityEngine;
using Xunit;
using static TitleScene;

public class SocialTests : SceneTest
{
    public SocialTests() : base("Map") { }

    /// <summary>
    /// The object is activated only after the offerwall is assigned, and one frame then runs, so
    /// the returned component has already been through activation.
    /// </summary>
    static HKSocial Build()
    {
        var go = Make("Social", null, false);
        var social = go.AddComponent<HKSocial>();
        social.offerwall = go.AddComponent<TapjoySample>();
        go.SetActive(true);
        Host.Frame();
        return social;
    }

    [Fact]
    public void TheFirstInstanceStaysAndStartsTheSession()
    {
        var social = Build();
        var second = Make("Social2");
        second.AddComponent<HKSocial>();
        Assert.Same(social, HKSocial.Instance);
        // A second HKSocial loses only its component: the boolean check on second shows that its
        // object still exists.
        Assert.Null(second.GetComponent<HKSocial>());
        Assert.True(second);
        Assert.Equal(LogLevel.All, Flurry.Instance.logLevel);
        Assert.Equal("YOUR_FLURRY_IOS_API_KEY", Flurry.Instance.iosApiKey);
        Assert.Equal("YOUR_FLURRY_ANDROID_API_KEY", Flurry.Instance.androidApiKey);
    }

    [Fact]
    public void CallEventSendsToEachServiceOnlyForThirteenAndOver()
    {
        var social = Build();
        var events = Flurry.Instance.events;
        Shared.eventName = "Played";
        Shared.reportParamFacebook["level"] = 1;
        // Before FB.Init only Flurry gets the event, with the still-null reportParam, and the
        // Facebook parameters are cleared even though nothing was sent.
        social.CallEvent();
        Assert.Equal("Played", Assert.Single(events).Key);
        Assert.Null(events[0].Value);
        Assert.Empty(FB.AppEvents.logged);
        Assert.Empty(Shared.reportParamFacebook);

        FB.Init();
        Shared.reportParam = new Dictionary<string, string> { ["level"] = "1" };
        Shared.reportParamFacebook["level"] = 1;
        social.CallEvent();
        // Assert.Same shows that Flurry holds the very dictionary set in reportParam.
        Assert.Same(Shared.reportParam, events[1].Value);
        Assert.Equal(1, Assert.Single(FB.AppEvents.logged).Value["level"]);
        Assert.Empty(Shared.reportParamFacebook);

        // Below thirteen nothing is sent: Flurry stays at two events and Facebook at one, yet the
        // parameters are still emptied.
        Shared.isAgeBelow = true;
        Shared.reportParamFacebook["level"] = 1;
        social.CallEvent();
        Assert.Equal(2, events.Count);
        Assert.Single(FB.AppEvents.logged);
        Assert.Empty(Shared.reportParamFacebook);
    }

    [Fact]
    public void OffersGoToTheOfferWall()
    {
        var social = Build();
        social.CallOffers();
        social.PayPerAction("watched");
        Assert.Equal(1, social.offerwall.offersShown);
        Assert.Equal(new[] { "watched" }, social.offerwall.actionsCompleted);
    }

    [Fact]
    public void TheFreeOfferShowsOnlyForThirteenAndOver()
    {
        foreach (var below in new[] { true, false })
        {
            Shared.isAgeBelow = below;
            var go = Make("FreePoint", null, false);
            var button = go.AddComponent<HKFreePointButton>();
            button.freeProblemFrame = Make("Frame", go, !below).AddComponent<tk2dUILayout>();
            go.SetActive(true);
            Host.Frame();
            Assert.Equal(!below, button.freeProblemFrame.gameObject.activeSelf);
        }
    }
}
