/*
 * Builds the map screen with MapScene.Build and runs one frame with Host.Frame, so that Start
 * loads the backgrounds and lays out the menu. The tests then page through sections with the next
 * and back buttons and check which stages, progress bars, backgrounds and towns are active.
 * Further cases cover the menu under the age gate, the mail badge's text size, the tutorials' menu
 * slide and the restoring messages sent on their entries, and the clean-up when the screen is
 * switched off. Messages to the rest of the game land in Recorder objects found by name or tag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapScreenTests : SceneTest
{
    /// <summary>
    /// Resource paths of the two loaded backgrounds; each loaded sprite object is named after its
    /// path, and its collection after the path plus "/SpriteCollection".
    /// </summary>
    const string map1 = "ByteImages/World/Map/map1", map2 = "ByteImages/World/Map/map2";

    public MapScreenTests() : base("Map") { }

    /// <summary>
    /// Gives the indices of the active objects, so that a section's visible set can be compared as
    /// a plain array.
    /// </summary>
    static int[] Active(GameObject[] objects) => Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf).ToArray();

    [Fact]
    public void StartLoadsBothBackgroundsLaysOutTheMenuAndDrawsTheSection()
    {
        var map = MapScene.Build();
        Host.Frame();

        var first = map.backGround[0].transform.GetChild(0);
        Assert.Equal(map1, first.name);
        Assert.Equal(15, first.gameObject.layer);
        // The height is whatever LoadImage read from the resource's PNG header.
        Assert.Equal(128, first.GetComponent<tk2dSprite>().texture.height);
        Assert.Equal(map1 + "/SpriteCollection", map.backGround[0].transform.GetChild(1).name);
        Assert.Equal(map2, map.backGround[1].transform.GetChild(0).name);
        Assert.Equal(map2 + "/SpriteCollection", map.backGround[1].transform.GetChild(1).name);
        // Backgrounds 2 to 4 get clones of map2 named map2 plus their index, on layer 15,
        // MapBackGround.
        for (int i = 2; i < 5; i++)
        {
            var clone = map.backGround[i].transform.GetChild(0);
            Assert.Equal(map2 + i, clone.name);
            Assert.Equal(15, clone.gameObject.layer);
            Assert.NotNull(clone.GetComponent<tk2dSprite>().texture);
        }
        // Every sprite collection ends up under a background, so none is left at the root.
        Assert.Null(GameObject.Find("SpriteCollection"));
        Assert.Equal(1000f, map.scrollHorizontal.ContentLength);
        // Section n shows stages 2n and 2n + 1, so section 0 shows 0 and 1.
        Assert.Equal(new[] { 0, 1 }, Active(map.stage));
    }

    [Fact]
    public void NextAndBackDrawOnlyTheirSection()
    {
        var map = MapScene.Build();
        Host.Frame();
        // At the start only progress bar 1 is lit, the back button is hidden and its collider is
        // off.
        Assert.Equal(new[] { 1 }, Active(map.stageProgressBar));
        Assert.True(map.backGround[0].activeSelf);
        Assert.False(map.backButton.activeSelf);
        Assert.False(map.backCollider.enabled);
        Assert.True(map.nextButton.activeSelf);

        // The camera is moved somewhere arbitrary to show that Next sets a fixed position and an
        // orthographic size of 900.
        map.cameraPosition.transform.position = new Vector3(1, 2, 3);
        map.gameObject.SendMessage("OnClickNextButton");
        Assert.Equal(new Vector3(-14.41f, -1800f, 600f), map.cameraPosition.transform.position);
        Assert.Equal(900f, map.cameraPosition.GetComponent<Camera>().orthographicSize);
        Assert.Equal(new[] { 2, 3 }, Active(map.stage));
        Assert.Equal(new[] { 2, 3 }, Active(map.stageProgressBar));
        // Section 1 shows backgrounds 1, 3 and 4, and town 0 takes sprite WorldMaptown3.
        Assert.Equal(new[] { 1, 3, 4 }, Active(map.backGround));
        Assert.Equal("WorldMaptown3", map.mapTown[0].GetComponent<tk2dSprite>().spriteName);
        Assert.True(map.backButton.activeSelf);
        Assert.True(map.backCollider.enabled);

        // Three more clicks reach section 4, the last: stages 2 × 4 = 8 and 9, only towns 0 and 1
        // active, and the next button and its collider off.
        for (int i = 0; i < 3; i++) map.gameObject.SendMessage("OnClickNextButton");
        Assert.Equal(4, Shared.presentLevel);
        Assert.Equal(new[] { 8, 9 }, Active(map.stage));
        Assert.Equal(new[] { 0, 1 }, Active(map.mapTown));
        Assert.Equal("WorldMaptown10", map.mapTown[1].GetComponent<tk2dSprite>().spriteName);
        Assert.False(map.nextButton.activeSelf);
        Assert.False(map.nextCollider.enabled);

        // Back to section 3 lights progress bars 6 and 7, brings back all three towns and restores
        // the next button.
        map.gameObject.SendMessage("OnClickBackButton");
        Assert.Equal(new[] { 6, 7 }, Active(map.stageProgressBar));
        Assert.Equal(new[] { 0, 1, 2 }, Active(map.mapTown));
        Assert.True(map.nextButton.activeSelf);
    }

    [Fact]
    public void TheMenuFollowsTheAgeGate()
    {
        // The flag is set before Build because Start reads it. CheckAgeGate reapplies the layout
        // once the flag changes.
        Shared.isAgeBelow = true;
        var map = MapScene.Build();
        Host.Frame();
        Assert.False(map.achvBtn.activeSelf);
        Assert.False(map.multiPlayerButton.activeSelf);
        Assert.False(map.mailButton.activeSelf);
        Assert.Equal(593f, map.gardenButton.transform.localPosition.x);
        Assert.Equal(437f, map.shopButton.transform.localPosition.x);
        Assert.Equal(100f, map.scrollHorizontal.ContentLength);

        Shared.isAgeBelow = false;
        map.CheckAgeGate();
        Assert.True(map.mailButton.activeSelf);
        Assert.Equal(1000f, map.scrollHorizontal.ContentLength);
    }

    [Fact]
    public void TheMailBadgeShrinksWithTheCount()
    {
        var map = MapScene.Build();
        // The badge shrinks by digit count: one digit gives size 45, two give 30 and three give
        // 22, so 99 is still 30 and 100 drops to 22.
        foreach (var (count, size) in new[] { (9, 45f), (10, 30f), (99, 30f), (100, 22f) })
        {
            Shared.numberOfMail = count;
            map.CheckNumberOfMail();
            Assert.Equal(size, map.numberOfMail.Size);
            Assert.Equal(count.ToString(), map.numberOfMail.Text);
        }
    }

    [Fact]
    public void TutorialsOpenTheMenuOnTheirButtonAndAnEntryClosesIt()
    {
        var map = MapScene.Build();
        Host.Frame();
        var deviceUi = MapScene.Receiver("UIIphone(Clone)", "UIIphone");
        var code = MapScene.Receiver("Code");
        // The garden button starts at z 30 so that the tutorial can be seen bringing it to 0.
        map.gardenButton.transform.position = new Vector3(0, 0, 30);

        map.StartGardenTutorial();
        // The garden tutorial moves every other menu entry to layer 8 and leaves the garden button
        // on 0.
        Assert.All(new[] { map.shopButton, map.shopButtonGraphic, map.multiPlayerButton, map.multiPlayerButtonGraphic, map.mailButton,
            map.achvBtn, map.achvBtnGraphics, map.scrollBackButton, map.scroolBackButtonGraphic, map.numberOfmailMulti,
            map.numberOfmailMultiGraphic, map.numberOfmailMultiGraphicDummy }, entry => Assert.Equal(8, entry.layer));
        Assert.Equal(0, map.gardenButton.layer);
        Assert.Equal(0f, map.gardenButton.transform.position.z);
        Assert.Equal(new[] { "DisableScrollButton" }, deviceUi.received);
        Assert.Equal(new[] { "DisableCameraMovement" }, code.received);
        Host.Run(0.25f);
        // The scroll object slides to rightSidePosition's x of 500 over 0.5 s, so it is near 250
        // halfway through.
        Assert.Equal(250f, map.scrollObject.transform.position.x, 1);
        Host.Run(0.25f);
        Assert.Equal(500f, map.scrollObject.transform.position.x);

        // Content is moved off 0 to show that each entry click resets it after a 0.1 s to 0.2 s
        // wait, sends EnableScrollButton and then slides the scroll object back to 0 within a
        // further 0.45 s.
        map.contentScroll.transform.localPosition = new Vector3(77, 0, 0);
        foreach (var entry in new[] { "OnAchievementButtonClick", "OnMailButtonClick", "OnShoptButtonClick", "OnGardenButtonClick" })
            map.gameObject.SendMessage(entry);
        Assert.Equal(new[] { "AchievementButtonClicked", "mailButtonPressed", "CharacterStore", "GardenButton" },
            deviceUi.received.Where(message => !message.EndsWith("ScrollButton")));
        Assert.Equal("EnableCameraMovement", code.received.Last());
        Host.Run(0.1f);
        Assert.Equal(77f, map.contentScroll.transform.localPosition.x);
        Host.Run(0.1f);
        Assert.Equal(0f, map.contentScroll.transform.localPosition.x);
        Assert.Equal("EnableScrollButton", deviceUi.received.Last());
        Host.Run(0.4f);
        Assert.True(map.scrollObject.transform.position.x > 0f);
        Host.Run(0.05f);
        Assert.Equal(0f, map.scrollObject.transform.position.x);

        map.shopButton.transform.position = new Vector3(0, 0, 30);
        // The shop tutorial sends the garden button and its graphic to layer 8 and brings the shop
        // button to z 0.
        map.StartShopTutorial();
        Assert.Equal(8, map.gardenButton.layer);
        Assert.Equal(8, map.gardenButtonGraphic.layer);
        Assert.Equal(0f, map.shopButton.transform.position.z);
    }

    [Fact]
    public void TheNewItemMarkShowsAndHidesAndDisableDestroysTheLoads()
    {
        var map = MapScene.Build();
        Host.Frame();
        map.DisableExclamation();
        Assert.False(map.newItemAvailable.gameObject.activeSelf);
        map.EnableExclamation();
        Assert.True(map.newItemAvailable.gameObject.activeSelf);

        var collection = map.backGround[0].transform.GetChild(1).gameObject;
        var clone = map.backGround[3].transform.GetChild(0).gameObject;
        // Switching the screen off destroys the loaded collections and the background clones, so
        // the converted objects read false and background 2 has no children left.
        map.gameObject.SetActive(false);
        Assert.False(collection);
        Assert.False(clone);
        Assert.Equal(0, map.backGround[2].transform.childCount);
    }
}
