using System;
using UnityEngine;

namespace Scenes
{
    // What the Unity editor did for the game: objects and prefabs made in code, fields wired by the scene builders.
    public static class SceneKit
    {
        // A scene object (or, inside Prefab(), a prefab part), placed locally under its parent.
        public static GameObject Make(string a_Name, Transform a_Parent = null, float a_fX = 0f, float a_fY = 0f, string a_Tag = "Untagged", int a_iLayer = 0)
        {
            GameObject go = new GameObject(a_Name);
            if (a_Parent != null) go.transform.SetParent(a_Parent, false);
            go.transform.localPosition = new Vector3(a_fX, a_fY, 0f);
            go.tag = a_Tag;
            go.layer = a_iLayer;
            return go;
        }

        // A prefab asset: built outside the scene, never ticked, woken only in its clones.
        public static GameObject Prefab(string a_Name, Action<GameObject> a_Build)
        {
            bool wasBuilding = Engine.BuildingPrefab;
            Engine.BuildingPrefab = true;
            GameObject go = new GameObject(a_Name);
            a_Build(go);
            Engine.BuildingPrefab = wasBuilding;
            return go;
        }

        public static AudioClip Clip(string a_Name, float a_fSeconds = 0.5f)
        {
            return AudioClip.Create(a_Name, (int)(a_fSeconds * 44100), 1, 44100, false);
        }

        public static Texture2D Texture(string a_Name, int a_iWidth = 1, int a_iHeight = 1)
        {
            Texture2D tex = new Texture2D(a_iWidth, a_iHeight);
            tex.name = a_Name;
            return tex;
        }

        public static GUIStyle Style(int a_iFontSize, Color a_TextColor, TextAnchor a_Alignment = TextAnchor.UpperLeft)
        {
            GUIStyle style = new GUIStyle();
            style.fontSize = a_iFontSize;
            style.normal.textColor = a_TextColor;
            style.alignment = a_Alignment;
            return style;
        }

        // The main camera, tagged as Camera.main finds it.
        public static Camera MainCamera(float a_fOrthographicSize = 5f)
        {
            GameObject go = Make("Main Camera", null, 0f, 0f, "MainCamera");
            go.transform.position = new Vector3(0f, 0f, -10f);
            Camera cam = go.AddComponent<Camera>();
            cam.orthographicSize = a_fOrthographicSize;
            return cam;
        }
    }
}
