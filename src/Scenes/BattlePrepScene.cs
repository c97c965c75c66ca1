using UnityEngine;

namespace Scenes
{
    // "Freeplay_BattlePrep": the chosen characters slide in, then each one's quote to an opponent with their names;
    // "Gameplay" follows. The players come from the kept PlayerSlotObject (or F4AManager's own fallback of four).
    public static class BattlePrepScene
    {
        public static void Build()
        {
            SceneKit.MainCamera(10f);

            // The character portraits: a quad whose material takes the portrait and its offset.
            GameObject[] portraits = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                portraits[i] = SceneKit.Prefab((i + 2) + "P Portrait", p => p.AddComponent<Renderer>());
            }

            GameObject manager = SceneKit.Make("F4A Manager");
            manager.AddComponent<AudioSource>();
            F4AManager f4a = manager.AddComponent<F4AManager>();
            f4a.m_pF2Player = portraits[0];
            f4a.m_pF3Player = portraits[1];
            f4a.m_pF4Player = portraits[2];
            f4a.m_pFBackground = SceneKit.Prefab("Stage Background", p => p.AddComponent<SpriteRenderer>());
            f4a.m_SFXClick = SceneKit.Clip("Click");
            f4a.m_GS2PStyle = SceneKit.Style(22, Color.white, TextAnchor.MiddleCenter);
            f4a.m_GS3PStyle = SceneKit.Style(18, Color.white, TextAnchor.MiddleCenter);
            f4a.m_GS4PStyle = SceneKit.Style(16, Color.white, TextAnchor.MiddleCenter);
            f4a.m_GS2PStyle.wordWrap = f4a.m_GS3PStyle.wordWrap = f4a.m_GS4PStyle.wordWrap = true;
        }
    }
}
