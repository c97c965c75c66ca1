/*
 * Builds the title screen: an orthographic camera of size 8, a cast panel carousel with its panel
 * prefab, a title bar, one sprite object per title letter with a matching end x, and a version
 * check object. The TitleDisplay receives the camera, bar, letters, end positions and carousel,
 * along with its menu styles and sounds, so those objects are created before it.
 */
using UnityEngine;

namespace Scenes
{
    // "Title": the letters of the title slide in, then the menu and the cast carousel; the version check at the top right.
    public static class TitleScene
    {
        const string c_sTitle = "ELEMENSIONAL RIFT";

        public static void Build()
        {
            Camera camera = SceneKit.MainCamera(8f);

            GameObject carousel = SceneKit.Make("Cast Panel Carousel");
            CastPanelCarousel cpc = carousel.AddComponent<CastPanelCarousel>();
            // The panel is built through SceneKit.Prefab, so the carousel holds an asset outside
            // the scene rather than a live object.
            cpc.m_pFTitlePanel = SceneKit.Prefab("Title Panel", p =>
            {
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<CastPanel>();
            });

            GameObject titleBar = SceneKit.Make("Title Bar", null, 0f, 2.5f);
            titleBar.AddComponent<SpriteRenderer>();

            // The letters start off to the right and end spelling the title across the screen.
            GameObject letters = SceneKit.Make("Title Letters", null, 0f, 2.5f);
            // Spaces are dropped, so the title gives 16 letter objects and the gap between the
            // words is not kept in their positions.
            string chars = c_sTitle.Replace(" ", "");
            GameObject[] letterObjects = new GameObject[chars.Length];
            float[] endPos = new float[chars.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                // End x runs one unit per letter from -8, so letter 0 ends at -8 and letter 15 at
                // 7; m_Letters and m_fEndPos are matched by index.
                endPos[i] = -8f + i;
                // Each letter starts 22 units right of its end (14 against -8 for the first),
                // placed locally under the Title Letters parent at y 2.5.
                letterObjects[i] = SceneKit.Make("Letter " + chars[i], letters.transform, 14f + i, 0f);
                letterObjects[i].AddComponent<SpriteRenderer>();
            }

            GameObject title = SceneKit.Make("Title Display");
            title.AddComponent<AudioSource>();
            TitleDisplay td = title.AddComponent<TitleDisplay>();
            td.m_Letters = letterObjects;
            td.m_fEndPos = endPos;
            td.m_Camera = camera;
            td.m_TitleBar = titleBar;
            td.m_GUIActiveSelection = SceneKit.Style(18, Color.yellow);
            // Rich text is on only for the active style, so markup tags render there and show as
            // plain characters in the inactive style.
            td.m_GUIActiveSelection.richText = true;
            td.m_GUIInactiveSelection = SceneKit.Style(18, Color.white);
            td.m_CastPanelCarousel = carousel;
            td.m_SFXLetterClick = SceneKit.Clip("LetterClick");
            td.m_SFXFlash = SceneKit.Clip("Flash");
            td.m_SFXMenuUp = SceneKit.Clip("MenuUp");
            td.m_SFXMenuDown = SceneKit.Clip("MenuDown");
            td.m_SFXSelection = SceneKit.Clip("Selection");

            SceneKit.Make("Version Control").AddComponent<VersionControlManager>();
        }
    }
}
