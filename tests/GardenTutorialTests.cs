/*
 * Builds a garden screen holding HKTutorialGarden and steps through the tutorial by sending
 * "StartTutorialGarden" to it again and again. After each step the tests check where the hand
 * points, which objects are raised or lowered in z, the message shown and the PlayerPrefs
 * progress. Expected texts come straight from Shared._LocalizationData, so the tests follow
 * whatever the localization holds, and a table shows how the player's language name or code picks
 * a key.
 */
using System.Collections;
using UnityEngine;
using Xunit;
using static TitleScene;

public class GardenTutorialTests : SceneTest
{
    public GardenTutorialTests() : base("GardenIphone") { }

    /// <summary>
    /// Walks the localization as nested dictionaries, language key, then "tutorial", then "Garden",
    /// down to the step texts indexed from 0.
    /// </summary>
    static IList Garden(string language) => (IList)((IDictionary)((IDictionary)Shared._LocalizationData[language])["tutorial"])["Garden"];

    static string Text(string language, int index) => (string)Garden(language)[index];

    /// <summary>The garden's objects, named as the steps find them, and the tutorial, built inactive, then activated.</summary>
    static HKTutorialGarden Build()
    {
        // The language is set before activation because step zero's text is chosen as soon as the
        // tutorial wakes.
        Shared.systemLanguageIs = "English";
        // The root is made inactive so that the tutorial's Awake runs only at SetActive(true),
        // once every object it looks up by name is in place. The names and parent chains, such as
        // BuyButton under ChairWooden01, must match what the steps search for.
        var garden = Make("Garden", null, false);
        Make("DecorationButton", garden);
        var furniture = Make("ItemsFurnitureScroll_H", garden);
        furniture.AddComponent<tk2dUIScrollableArea>();
        Make("BuyButton", Make("ChairWooden01", furniture));
        var bar = Make("ItemSBarScroll_H", garden);
        bar.AddComponent<tk2dUIScrollableArea>();
        Make("character", Make("Content", bar));
        Make("HKMapButton", garden);
        var tutorial = Make("Tutorial", garden).AddComponent<HKTutorialGarden>();
        tutorial.tutorialScreenButton = Make("TutorialButton", tutorial.gameObject).AddComponent<tk2dUIItem>();
        tutorial.tutorialMessages = Make("Message", tutorial.gameObject).AddComponent<EasyFontTextMesh>();
        tutorial.circleAndHand = Make("CircleAndHand", tutorial.gameObject, false);
        tutorial.confirmUiBg = Make("ConfirmBackground", tutorial.gameObject);
        garden.SetActive(true);
        return tutorial;
    }

    [Fact]
    public void AwakeRunsStepZeroAndPlacesTheMessage()
    {
        var tutorial = Build();
        var decoration = GameObject.Find("DecorationButton").transform;
        // Step zero lifts DecorationButton to z 45 and puts the hand 5 in front of it, with the
        // background at y 50 and the message at y -25.
        Assert.Equal("Tap Decoration\nto decorate your garden!", tutorial.tutorialMessages.Text);
        Assert.Equal(45f, decoration.localPosition.z);
        Assert.Same(decoration, tutorial.circleAndHand.transform.parent);
        Assert.Equal(new Vector3(0, 0, -5), tutorial.circleAndHand.transform.localPosition);
        Assert.True(tutorial.circleAndHand.activeSelf);
        Assert.Equal(50f, tutorial.confirmUiBg.transform.position.y);
        Assert.Equal(-25f, tutorial.tutorialMessages.transform.position.y);
    }

    [Fact]
    public void EachStartRunsTheNextStep()
    {
        var tutorial = Build();
        var hand = tutorial.circleAndHand.transform;
        Transform chair = GameObject.Find("ChairWooden01").transform, character = GameObject.Find("character").transform;

        tutorial.gameObject.SendMessage("StartTutorialGarden");
        // Stored texts hold a backslash followed by n, which the tutorial turns into a real line
        // break.
        Assert.Equal(Text("EN", 1).Replace("\\n", "\n"), tutorial.tutorialMessages.Text);
        Assert.False(hand.gameObject.activeSelf);
        // Step one brings the chair forward to z -40 and stops swiping. The hand then reappears on
        // BuyButton only between 0.45 s and 0.5 s later.
        Assert.Equal(-40f, chair.localPosition.z);
        Assert.False(GameObject.Find("ItemsFurnitureScroll_H").GetComponent<tk2dUIScrollableArea>().allowSwipeScrolling);
        Host.Run(0.45f);
        Assert.False(hand.gameObject.activeSelf);
        Host.Run(0.05f);
        Assert.Equal("BuyButton", hand.parent.name);
        Assert.Equal(new Vector3(0, 0, -5), hand.localPosition);
        Assert.True(hand.gameObject.activeSelf);

        tutorial.gameObject.SendMessage("StartTutorialGarden");
        // Step two clears the message, hides the full-screen button, puts the chair back at z 0
        // and stores TutorialSixPlayed as 2.
        Assert.Equal("", tutorial.tutorialMessages.Text);
        Assert.False(tutorial.tutorialScreenButton.gameObject.activeSelf);
        Assert.Equal(0f, chair.localPosition.z);
        Assert.Equal(2, PlayerPrefs.GetInt("TutorialSixPlayed"));

        tutorial.gameObject.SendMessage("StartTutorialGarden");
        // Step three scrolls Content to x -515 and brings the character to z -40 under the hand.
        Assert.Equal(-515f, GameObject.Find("Content").transform.localPosition.x);
        Assert.Same(character, hand.parent);
        Assert.Equal(-40f, character.localPosition.z);

        // Step four returns the character to z 0, hands the hand back to the tutorial and lifts
        // the furniture scroll to z 45.
        tutorial.gameObject.SendMessage("StartTutorialGarden");
        Assert.Equal(0f, character.localPosition.z);
        Assert.Same(tutorial.transform, hand.parent);
        Assert.Equal(45f, GameObject.Find("ItemsFurnitureScroll_H").transform.localPosition.z);

        tutorial.gameObject.SendMessage("StartTutorialGarden");
        var mapButton = GameObject.Find("HKMapButton").transform;
        Assert.Same(mapButton, hand.parent);
        Assert.Equal(42f, mapButton.position.z);
        // Step five points at the map button, raised to world z 42, lowers TutorialSixPlayed to 1
        // and shows text 4.
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialSixPlayed"));
        Assert.Equal(Text("EN", 4).Replace("\\n", "\n"), tutorial.tutorialMessages.Text);

        tutorial.gameObject.SendMessage("StartTutorialGarden");
        // The last step records 6 in the singleton's tutorialGardenPlayed and leaves the hand
        // where it was.
        Assert.Equal(6, HKSingletonClass.GetInstance().tutorialGardenPlayed);
        Assert.Same(mapButton, hand.parent);
    }

    [Fact]
    public void TextsFollowThePlayersLanguage()
    {
        var tutorial = Build();
        // Languages are matched by English name or by code, in either case. "Dutch" falls back to
        // EN, and so does "KR" even though KR is itself a key, because it is not an accepted
        // input.
        var languages = new[] {
            ("French", "FR"), ("FR", "FR"), ("German", "GE"), ("GE", "GE"), ("de", "GE"), ("DE", "GE"), ("Italiano", "IT"), ("IT", "IT"),
            ("Portuguese", "PT"), ("PT", "PT"), ("Spanish", "ES"), ("ES", "ES"), ("Japanese", "JP"), ("JA", "JP"), ("JP", "JP"),
            ("ja", "JP"), ("jp", "JP"), ("Korean", "KR"), ("KO", "KR"), ("ko", "KR"), ("TraditionalChinese", "TC"), ("TC", "TC"),
            ("zh-Hant", "TC"), ("ZH-HANT", "TC"), ("Chinese", "SC"), ("SC", "SC"), ("zh-Hans", "SC"), ("ZH-HANS", "SC"),
            ("English", "EN"), ("Dutch", "EN"), ("KR", "EN") };
        foreach (var (language, key) in languages)
        {
            Shared.systemLanguageIs = language;
            Assert.Equal(Text(key, 3), tutorial.GetTutorialDescription(3));
        }
    }

    [Fact]
    public void ThePetKaraokeEditionRenamesTheCharacters()
    {
        var tutorial = Build();
        // The shared entry is overwritten here. In the PetKaraoke edition each character name is
        // swapped for its edition name, both copies of the repeated one included.
        Garden("EN")[2] = "Pick Hello Kitty, My Melody or Hello Kitty";
        Assert.Equal("Pick Hello Kitty, My Melody or Hello Kitty", tutorial.GetTutorialDescription(2));
        Shared.currentGameName = HKMonoDevelopSingleton.GameName.PetKaraoke;
        Assert.Equal("Pick Kitty Star, Melody Bunny or Kitty Star", tutorial.GetTutorialDescription(2));
    }
}
