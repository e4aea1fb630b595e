using UnityEngine;

/// <summary>
/// Plays the engine's part in loading the title scene: builds the objects that it holds for the age
/// gate, inactive, sets the fields that the scene sets, and activates them. The tests build the gate
/// the same way on other scenes.
/// </summary>
public static class TitleScene
{
    public static HKAgeGate Build(string level = "titleScreen")
    {
        Application.LoadLevel(level);
        var title = Make("TitleScreenCHash", null, false);
        var titleScreen = title.AddComponent<TitleScreenCHash>();
        titleScreen.googleButton = Make("GoogleButton", title);

        var camera = Make("AgeGateCamera", null, false);
        var gate = camera.AddComponent<HKAgeGate>();
        gate.clickGoogle = titleScreen;
        gate.titleScreen = titleScreen;
        gate.moreApps = Make("MoreApps", title);
        gate.privacyPolicy = Make("PrivacyPolicy", title);
        gate.termsCondition = Make("TermsCondition", title);
        gate.semitransform = Make("SemiTransparentScreen", camera, false);
        gate.ageGatePopUp = Make("AgeGatePopUp", camera, false);
        gate.ageGatePopUp.transform.localScale = Vector3.zero;
        gate.year = Cell("YearCell", camera);
        gate.month = Cell("MonthCell", camera);
        gate.ScrollArea = Make("ScrollArea", gate.ageGatePopUp, false);
        gate.ScrollAreaMonth = Make("ScrollAreaMonth", gate.ageGatePopUp, false);
        gate.contentPanel = Make("Content", gate.ScrollArea).transform;
        gate.contentPanelMonth = Make("ContentMonth", gate.ScrollAreaMonth).transform;
        gate.rotateObject = Make("YearArrow", gate.ageGatePopUp);
        gate.rotateObjectMonth = Make("MonthArrow", gate.ageGatePopUp);
        gate.spaceYear = Make("YearSpace", gate.ageGatePopUp);
        gate.spaceMonth = Make("MonthSpace", gate.ageGatePopUp);
        gate.showYear = Make("ShownYear", gate.ageGatePopUp).AddComponent<EasyFontTextMesh>();
        gate.showMonth = Make("ShownMonth", gate.ageGatePopUp).AddComponent<EasyFontTextMesh>();
        gate.acceptButton = Make("AcceptButton", gate.ageGatePopUp);

        title.SetActive(true);
        camera.SetActive(true);
        return gate;
    }

    /// <summary>A year or month cell template: its HKAge, text mesh and sprite.</summary>
    static GameObject Cell(string name, GameObject parent)
    {
        var cell = Make(name, parent);
        var age = cell.AddComponent<HKAge>();
        age.year = cell.AddComponent<EasyFontTextMesh>();
        age.image = cell.AddComponent<tk2dSprite>();
        return cell;
    }

    /// <summary>An object of the scene, built under its parent (at the root for null), active or not.</summary>
    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }
}
