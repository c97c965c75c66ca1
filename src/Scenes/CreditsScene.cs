using UnityEngine;

namespace Scenes
{
    // "Credits": one marquee per credit of Sysdt/Credits.xml scrolls up (faster while Attack is held), each with its
    // acknowledgements; a URL or Twitter name is a button that opens it. Elemental, or the end of the scroll, returns to "Title".
    public static class CreditsScene
    {
        public static void Build()
        {
            SceneKit.MainCamera(5f);

            GameObject acknowledgement = SceneKit.Prefab("Acknowledgement", p =>
            {
                p.AddComponent<AcknowlBlock>().m_GUIStyle = SceneKit.Style(12, Color.white, TextAnchor.MiddleCenter);
            });

            GameObject marquee = SceneKit.Prefab("Credit Marquee", p =>
            {
                p.AddComponent<SpriteRenderer>().enabled = false;
                CreditMarquee cm = p.AddComponent<CreditMarquee>();
                cm.m_GUIHeader = SceneKit.Style(22, Color.yellow, TextAnchor.MiddleCenter);
                cm.m_GUISubMessage = SceneKit.Style(12, Color.white, TextAnchor.MiddleCenter);
                cm.m_pFAcknowledgement = acknowledgement;
            });

            SceneKit.Make("Credits Manager").AddComponent<CreditsManager>().m_pFCreditMarquee = marquee;
        }
    }
}
