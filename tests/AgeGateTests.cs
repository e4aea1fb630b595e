/*
 * Drives the age gate as a player would, sending its click messages by name with SendMessage and
 * moving time on with Host.Run, then checks what the popup shows, what it stores in PlayerPrefs,
 * the flags it sets on Shared and what the log holds. Each case builds the gate with
 * TitleScene.Build, either on the title screen or under another scene name, so that the
 * first-launch, later-launch and in-game paths can be compared. Two helpers use reflection: one
 * sets the gate's private currentMonth, against which ages are counted, and one counts the
 * coroutines held in MonoBehaviour's private list.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AgeGateTests : SceneTest
{
    /// <summary>
    /// Read once from the clock; the year cells and the expected ages are all worked out from it,
    /// so cell i of the year list must read thisYear - i.
    /// </summary>
    static readonly int thisYear = DateTime.Now.Year;

    /// <summary>
    /// The base takes the scene name "titleScreen"; cases that need the gate off the title screen
    /// pass "GardenIphone" or "DeviceChek" to TitleScene.Build instead.
    /// </summary>
    public AgeGateTests() : base("titleScreen") { }

    /// <summary>Picks a year and a month as a player does, through the cells' clicks.</summary>
    static void Answer(HKAgeGate gate, int year, int month)
    {
        // Each list must be opened before GameObject.Find can reach a cell by its name, because
        // the cells exist only while their list is open. Opening the month list also clears the
        // year cells.
        gate.gameObject.SendMessage("OnClickDownArrow");
        GameObject.Find(year.ToString()).SendMessage("OnClickAge");
        gate.gameObject.SendMessage("OnClickMonthDownArrow");
        GameObject.Find(month.ToString()).SendMessage("OnClickMonth");
    }

    /// <summary>The clock's month is the gate's own; June is set here so that any birth month can be later.</summary>
    static void SetThisMonthToJune(HKAgeGate gate) =>
        typeof(HKAgeGate).GetField("currentMonth", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gate, 6);

    /// <summary>The coroutines that the engine runs for the gate: the login is one.</summary>
    static int Running(HKAgeGate gate) =>
        ((System.Collections.ICollection)typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gate)).Count;

    /// <summary>
    /// Stands in for an earlier launch. DeleteAll comes first so that keys from a previous call
    /// cannot leak in, and the AgeGate key is left out when ageGate is false.
    /// </summary>
    static void Store(int age, bool ageGate)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Never", 1);
        if (ageGate) PlayerPrefs.SetInt("AgeGate", 1);
        PlayerPrefs.SetInt("Age", age);
    }

    [Fact]
    public void FirstLaunchOnTheTitleScreenOpensTheGate()
    {
        var gate = TitleScene.Build();

        // On a first launch the popup and its dimming show at once, preset to the current year and
        // the two-digit current month.
        Assert.True(gate.ageGatePopUp.activeSelf);
        Assert.True(gate.semitransform.activeSelf);
        Assert.Equal(thisYear.ToString(), gate.showYear.Text);
        Assert.Equal(DateTime.Now.Month.ToString("00"), gate.showMonth.Text);
        // After 0.4 s the popup's opening scale has reached full size.
        Host.Run(0.4f);
        Assert.Equal(Vector3.one, gate.ageGatePopUp.transform.localScale);
    }

    [Fact]
    public void ArrowsOpenOneListAtATimeAndHideAcceptWhileOpen()
    {
        var gate = TitleScene.Build();

        gate.gameObject.SendMessage("OnClickDownArrow");
        // There are 101 year cells, running from thisYear down to thisYear - 100. Each sits 55
        // lower than the one before, so cell 2 is at -325 - 110 = -435.
        Assert.Equal(101, gate.contentPanel.childCount);
        for (int i = 0; i < 101; i++)
        {
            var cell = gate.contentPanel.GetChild(i);
            Assert.Equal((thisYear - i).ToString(), cell.name);
            Assert.Equal((thisYear - i).ToString(), cell.GetComponent<EasyFontTextMesh>().Text);
            Assert.Equal(-325f - 55f * i, cell.localPosition.y);
        }
        Assert.False(gate.acceptButton.activeSelf);
        var firstYear = gate.contentPanel.GetChild(0).gameObject;

        gate.gameObject.SendMessage("OnClickMonthDownArrow");
        // A destroyed engine object converts to false, so this shows that opening the month list
        // destroyed the year cells rather than only hiding them.
        Assert.False(firstYear);
        Assert.Equal(0, gate.contentPanel.childCount);
        Assert.False(gate.ScrollArea.activeSelf);
        Assert.Equal(12, gate.contentPanelMonth.childCount);
        for (int i = 0; i < 12; i++)
        {
            Assert.Equal((i + 1).ToString(), gate.contentPanelMonth.GetChild(i).name);
            Assert.Equal((i + 1).ToString("00"), gate.contentPanelMonth.GetChild(i).GetComponent<EasyFontTextMesh>().Text);
        }
        Assert.False(gate.acceptButton.activeSelf);

        // A second click on the same arrow closes its list, and only then does the accept button
        // come back.
        gate.gameObject.SendMessage("OnClickMonthDownArrow");
        Assert.Equal(0, gate.contentPanelMonth.childCount);
        Assert.True(gate.acceptButton.activeSelf);
    }

    [Fact]
    public void PickingAYearAndAMonthShowsThemAndClosesTheList()
    {
        var gate = TitleScene.Build();

        gate.gameObject.SendMessage("OnClickDownArrow");
        GameObject.Find("2000").SendMessage("OnClickAge");
        Assert.Equal("2000", gate.showYear.Text);
        Assert.False(gate.ScrollArea.activeSelf);
        Assert.Equal(0, gate.contentPanel.childCount);

        gate.gameObject.SendMessage("OnClickMonthDownArrow");
        GameObject.Find("7").SendMessage("OnClickMonth");
        Assert.Equal("07", gate.showMonth.Text);
        Assert.False(gate.ScrollAreaMonth.activeSelf);
        Assert.Equal(0, gate.contentPanelMonth.childCount);
        Assert.True(gate.acceptButton.activeSelf);
    }

    [Fact]
    public void AcceptOnTheTitleScreenStoresTheAgeAndClosesThePopup()
    {
        var gate = TitleScene.Build();
        // With the month fixed at June, a birth in July of thisYear - 13 has not yet had this
        // year's birthday, so the stored age is 12. The repeat below uses June, which counts as
        // reached, and gives 13.
        SetThisMonthToJune(gate);
        Answer(gate, thisYear - 13, 7);
        // No sign-in is tried before Accept, and a stored age of 12 still logs a failed sign-in
        // after it.
        Assert.DoesNotContain("sign-in", log.ToString());
        gate.gameObject.SendMessage("OnClickAccept");

        Assert.Equal(12, PlayerPrefs.GetInt("Age"));
        Assert.Equal(1, PlayerPrefs.GetInt("AgeGate"));
        Assert.Equal(1, PlayerPrefs.GetInt("Never"));
        Assert.True(Shared.isAgeBelow);
        Assert.Contains("Game services sign-in: False", log.ToString());
        Assert.False(gate.clickGoogle.googleButton.activeSelf);
        Assert.False(gate.moreApps.activeSelf);
        // For players under 13 the Google button and More Apps are hidden and the privacy policy
        // moves to x 1.6; at 13 it sits at -285.91.
        Assert.Equal(1.6f, gate.privacyPolicy.transform.position.x);
        Assert.False(gate.semitransform.activeSelf);
        // The popup stays active through its 0.4 s closing animation and is switched off only in
        // the next 0.02 s.
        Host.Run(0.4f);
        Assert.True(gate.ageGatePopUp.activeSelf);
        Host.Run(0.02f);
        Assert.False(gate.ageGatePopUp.activeSelf);

        // Clearing the keys makes the second Build a first launch again.
        PlayerPrefs.DeleteAll();
        gate = TitleScene.Build();
        SetThisMonthToJune(gate);
        Answer(gate, thisYear - 13, 6);
        gate.gameObject.SendMessage("OnClickAccept");

        Assert.Equal(13, PlayerPrefs.GetInt("Age"));
        Assert.False(Shared.isAgeBelow);
        Assert.True(gate.clickGoogle.googleButton.activeSelf);
        Assert.True(gate.moreApps.activeSelf);
        Assert.Equal(-285.91f, gate.privacyPolicy.transform.position.x);
    }

    [Fact]
    public void LaterLaunchesFollowTheStoredKeys()
    {
        Store(10, true);
        var gate = TitleScene.Build();
        // A stored AgeGate key skips the popup. At age 10 no coroutine starts, while at 20 exactly
        // one runs, the login.
        Assert.False(gate.ageGatePopUp.activeSelf);
        Assert.Contains("Game services sign-in: False", log.ToString());
        Assert.True(Shared.isAgeBelow);
        Assert.Equal(0, Running(gate));
        Assert.False(gate.clickGoogle.googleButton.activeSelf);
        Assert.False(gate.moreApps.activeSelf);
        Assert.Equal(1.6f, gate.privacyPolicy.transform.position.x);

        Store(20, true);
        gate = TitleScene.Build();
        Assert.False(gate.ageGatePopUp.activeSelf);
        Assert.False(Shared.isAgeBelow);
        Assert.Equal(1, Running(gate));
        Assert.True(gate.clickGoogle.googleButton.activeSelf);

        Store(12, false);
        gate = TitleScene.Build();
        // Without the AgeGate key, a stored age of 12 reopens the popup but age 13 does not.
        // Either way isAgeBelow follows the stored age.
        Assert.True(gate.ageGatePopUp.activeSelf);
        Assert.True(Shared.isAgeBelow);

        Store(13, false);
        gate = TitleScene.Build();
        Assert.False(gate.ageGatePopUp.activeSelf);
        Assert.False(Shared.isAgeBelow);

        PlayerPrefs.DeleteAll();
        gate = TitleScene.Build("DeviceChek");
        // Under "DeviceChek" even a first launch leaves the popup closed and the year display
        // empty.
        Assert.False(gate.ageGatePopUp.activeSelf);
        Assert.Equal("", gate.showYear.Text);
    }

    [Fact]
    public void OffTheTitleScreenAcceptResumesTheStoredActionOnlyForThirteenAndOver()
    {
        var gate = TitleScene.Build("GardenIphone");
        // Off the title screen nothing opens until CallAgeGate. On Accept the gate then resumes
        // the action named by Shared.ageGateObject and Shared.ageGateMethod through a message.
        Assert.False(gate.ageGatePopUp.activeSelf);
        var dimming = new GameObject("Dimming") { tag = "SemiTransparentScreen" };
        var resumed = MapScene.Receiver("ContactUs");
        Shared.ageGateObject = resumed.gameObject;
        Shared.ageGateMethod = "OnClickContactUsButtonPressed";
        gate.CallAgeGate();
        gate.gameObject.SendMessage("OnClickDownArrow");
        // Year cells are drawn at 0.8 scale in this scene. The second arrow click closes the list
        // again before Answer reopens it.
        Assert.Equal(0.8f, gate.contentPanel.GetChild(0).GetComponent<tk2dSprite>().scale.x);
        gate.gameObject.SendMessage("OnClickDownArrow");
        Answer(gate, thisYear - 5, 1);
        gate.gameObject.SendMessage("OnClickAccept");

        // At age 5 the stored action is dropped, the object tagged SemiTransparentScreen shrinks
        // to zero at z 210, and no age is kept.
        Assert.Empty(resumed.received);
        Assert.Equal(Vector3.zero, dimming.transform.localScale);
        Assert.Equal(new Vector3(0, 0, 210), dimming.transform.position);
        Assert.False(PlayerPrefs.HasKey("Age"));

        PlayerPrefs.DeleteAll();
        gate = TitleScene.Build("GardenIphone");
        gate.screenUi = MapScene.Build();
        resumed = MapScene.Receiver("ContactUs");
        Shared.ageGateObject = resumed.gameObject;
        Shared.ageGateMethod = "OnClickContactUsButtonPressed";
        gate.CallAgeGate();
        Answer(gate, thisYear - 20, 1);
        gate.gameObject.SendMessage("OnClickAccept");

        // At age 20 the stored method reaches its receiver and the map's scroll length becomes the
        // full 1000. The age is still not saved off the title screen.
        Assert.Equal(new[] { "OnClickContactUsButtonPressed" }, resumed.received);
        Assert.Equal(1000f, gate.screenUi.scrollHorizontal.ContentLength);
        Assert.False(PlayerPrefs.HasKey("Age"));
    }

    [Fact]
    public void BackClosesTheGateOnlyOffTheTitleScreen()
    {
        // Off the title screen, Escape switches the dimming off by the next frame and the popup
        // once its 0.4 s closing animation has run.
        var gate = TitleScene.Build("GardenIphone");
        gate.CallAgeGate();
        Host.Run(0.4f);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(gate.semitransform.activeSelf);
        Host.Run(0.41f);
        Assert.False(gate.ageGatePopUp.activeSelf);

        // On the title screen, Escape leaves both the popup and its dimming up.
        gate = TitleScene.Build();
        Host.Run(0.4f);
        Host.Press(KeyCode.Escape);
        Host.Run(0.5f);
        Assert.True(gate.semitransform.activeSelf);
        Assert.True(gate.ageGatePopUp.activeSelf);
    }
}
