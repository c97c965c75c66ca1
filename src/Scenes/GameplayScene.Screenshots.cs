/*
 * Hands the gameplay camera two plain white textures for its icon and title watermarks (32x32 and
 * 128x32), then adds an object carrying a PlayerDataStorageSlot to the scene; as a partial method
 * it runs only where GameplayScene's other part calls it.
 */
using UnityEngine;

namespace Scenes
{
    // Gameplay's screenshot watermarks (F5 on the GameplayCamera) and the stage's PlayerDataStorageSlot.
    public static partial class GameplayScene
    {
        static partial void BuildScreenshotsAndData(GameplayCamera a_Camera)
        {
            a_Camera.m_t2DIconWatermark = Watermark("Icon Watermark", 32, 32);
            a_Camera.m_t2DTitleWatermark = Watermark("Title Watermark", 128, 32);

            SceneKit.Make("Player Data Storage Slot").AddComponent<PlayerDataStorageSlot>();
        }

        // Blank placeholder art: a plain white watermark.
        static Texture2D Watermark(string a_Name, int a_iWidth, int a_iHeight)
        {
            Texture2D watermark = SceneKit.Texture(a_Name, a_iWidth, a_iHeight);
            // One Color per pixel, width times height (32 x 32 = 1024 for the icon, 128 x 32 =
            // 4096 for the title), all set white before SetPixels.
            Color[] pixels = new Color[a_iWidth * a_iHeight];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
            watermark.SetPixels(pixels);
            return watermark;
        }
    }
}
