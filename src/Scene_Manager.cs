/*
 * Scene names used to load the menu and the gameplay scene.
 */
using UnityEngine;

public class Scene_Manager : MonoBehaviour {

    public static string SceneMenu = "Scene0-TopMenu";
    public static string SceneGame1 = "Scene1-GamePlay";
}
