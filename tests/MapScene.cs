using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Receives the messages that the map screen and the age gate send to objects of the rest of the game.
/// </summary>
public class Recorder : MonoBehaviour
{
    public readonly List<string> received = new List<string>();
    void DisableScrollButton() => received.Add("DisableScrollButton");
    void EnableScrollButton() => received.Add("EnableScrollButton");
    void DisableCameraMovement() => received.Add("DisableCameraMovement");
    void EnableCameraMovement() => received.Add("EnableCameraMovement");
    void AchievementButtonClicked() => received.Add("AchievementButtonClicked");
    void mailButtonPressed() => received.Add("mailButtonPressed");
    void CharacterStore() => received.Add("CharacterStore");
    void GardenButton() => received.Add("GardenButton");
    void OnClickContactUsButtonPressed() => received.Add("OnClickContactUsButtonPressed");
}

/// <summary>
/// Builds the map screen as its scene does: an inactive "MapScreen" holding HKMapScreenUI, an object
/// for each field (named after it, holding the component that the field asks for), then activated.
/// </summary>
public static class MapScene
{
    public static HKMapScreenUI Build()
    {
        var root = new GameObject("MapScreen");
        root.SetActive(false);
        var map = root.AddComponent<HKMapScreenUI>();
        foreach (var field in typeof(HKMapScreenUI).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(map, TitleScene.Make(field.Name, root));
            else if (field.FieldType == typeof(GameObject[]))
            {
                var objects = new GameObject[field.Name == "mapTown" ? 3 : field.Name == "backGround" ? 5 : 10];
                for (int i = 0; i < objects.Length; i++) objects[i] = TitleScene.Make(field.Name + i, root);
                field.SetValue(map, objects);
            }
            else
                field.SetValue(map, Add(TitleScene.Make(field.Name, root), field.FieldType));
        }
        map.cameraPosition.AddComponent<Camera>();
        foreach (var sprited in new[] { map.nextButton, map.backButton, map.mapTown[0], map.mapTown[1], map.mapTown[2] })
            sprited.AddComponent<tk2dSprite>();
        map.rightSidePosition.transform.position = new Vector3(500f, 0f, 0f);
        root.SetActive(true);
        return map;
    }

    /// <summary>An object of the rest of the game that records the messages it receives.</summary>
    public static Recorder Receiver(string name, string tag = "Untagged")
    {
        var go = new GameObject(name);
        go.tag = tag;
        return go.AddComponent<Recorder>();
    }

    static Component Add(GameObject go, System.Type type) =>
        (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
}
