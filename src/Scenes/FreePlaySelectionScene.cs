using BelneTraBust;
using BelneTraPanel;
using CharacterSelectionManager;
using UnityEngine;

namespace Scenes
{
    // "FreePlay_Selection": the nine character panels in the middle, a bust at each corner with its ID and play-style
    // buttons above it and its name below, a cursor per player, and the play mode with its bar and arrows at the bottom.
    public static class FreePlaySelectionScene
    {
        // The layer of everything the cursors point at.
        const int c_iButtonLayer = 8;

        // The busts of players 1-4, and where their buttons and tags sit on them.
        static readonly Vector2[] s_v2BustPos = { new Vector2(-8f, 4f), new Vector2(8f, 4f), new Vector2(-8f, -4f), new Vector2(8f, -4f) };
        static readonly Vector2 s_v2IDButton = new Vector2(-2f, 3f);
        static readonly Vector2 s_v2PlayStyleButton = new Vector2(2f, 3f);
        static readonly Vector2 s_v2IconTag = new Vector2(-1.5f, -3f);
        static readonly Vector2 s_v2NameTag = new Vector2(1f, -3f);

        // Each cursor's corner of a panel, so the four never cover each other.
        static readonly Vector2[] s_v2TileOffset = { new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f) };

        // The panels, at the places CharSelectManager.InitializeCursorPosition names.
        static readonly eCharacterPanel[] s_Panels = { eCharacterPanel.eCPMiroi, eCharacterPanel.eCPKaizen, eCharacterPanel.eCPZieque,
                                                       eCharacterPanel.eCPHina, eCharacterPanel.eCPRandom, eCharacterPanel.eCPNekuen,
                                                       eCharacterPanel.eCPPsyren, eCharacterPanel.eCPMana, eCharacterPanel.eCPDrake };

        public static void Build()
        {
            Camera camera = SceneKit.MainCamera();
            camera.gameObject.AddComponent<CharSelectionCamera>();

            // The busts first: their Start sets the renderers that the manager's Start turns on and off.
            BustSelection[] busts = new BustSelection[4];
            for (int i = 0; i < 4; i++)
            {
                busts[i] = MakeBust(i);
            }

            // The play mode display is a child of the manager: the cursor finds the manager through its parent.
            GameObject manager = SceneKit.Make("Char Select Manager");
            GameObject playMode = SceneKit.Make("Play Mode", manager.transform, 0f, -5f, "Item", c_iButtonLayer);
            playMode.AddComponent<SpriteRenderer>();
            playMode.AddComponent<Animator>();
            Box(playMode, 4f, 1f);

            GameObject exitDisplay = SceneKit.Make("Exit Display", null, 0f, 8f);
            exitDisplay.AddComponent<SpriteRenderer>();

            // The sub-setting bar, its button and the two arrows, under the play mode.
            GameObject bar = SceneKit.Make("Sub Setting Bar", null, 0f, -7f, "Item Container", c_iButtonLayer);
            bar.AddComponent<SpriteRenderer>();
            Box(bar, 2.75f, 0.5f);
            CSUIBar csuiBar = bar.AddComponent<CSUIBar>();
            csuiBar.m_CharSelectManager = manager;
            csuiBar.m_fLeftExtreme = -1.375f;
            csuiBar.m_fRightExtreme = 1.375f;
            GameObject barButton = SceneKit.Make("Sub Setting Button", null, 0f, -7f);
            barButton.AddComponent<SpriteRenderer>();
            MakeArrow("Left Arrow", -2.5f, false, manager);
            MakeArrow("Right Arrow", 2.5f, true, manager);

            // The cursors start on their players' ID buttons.
            CharSelectCursor[] cursors = new CharSelectCursor[4];
            for (int i = 0; i < 4; i++)
            {
                Vector2 v2Start = s_v2BustPos[i] + s_v2IDButton;
                GameObject go = SceneKit.Make("Cursor P" + (i + 1), null, v2Start.x, v2Start.y);
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<Animator>();
                go.AddComponent<AudioSource>();
                cursors[i] = go.AddComponent<CharSelectCursor>();
                cursors[i].m_iPlayerID = i + 1;
                cursors[i].m_iModifyingPlayerID = i + 1;
                cursors[i].m_gOCSManager = manager;
                cursors[i].m_lmLayerInteractions = 1 << c_iButtonLayer;
                cursors[i].m_v2TileStartOffset = s_v2TileOffset[i];
                cursors[i].m_SFXSelect = SceneKit.Clip("CursorSelect");
                cursors[i].m_SFXCancel = SceneKit.Clip("CursorCancel");
            }

            // The panels: a 3x3 grid of 2x2 tiles around the centre.
            for (int i = 0; i < s_Panels.Length; i++)
            {
                GameObject go = SceneKit.Make("Panel " + s_Panels[i], null, (i % 3 - 1) * 2f, (1 - i / 3) * 2f, "Landscape", c_iButtonLayer);
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<Animator>();
                Box(go, 2f, 2f);
                go.AddComponent<CharacterPanel>().m_CharacterID = s_Panels[i];
            }

            CharSelectManager csm = manager.AddComponent<CharSelectManager>();
            csm.m_BustSelection = busts;
            csm.m_Cursor = cursors;
            csm.m_Camera = camera;
            csm.m_txSmallCharGUI = SceneKit.Texture("CharSelect_SmallChars", 4, 2);
            csm.m_guiNameStyle = SceneKit.Style(14, Color.white, TextAnchor.MiddleCenter);
            csm.m_guiSubSetting = SceneKit.Style(16, Color.white);
            csm.m_gOPlayMode = playMode;
            csm.m_gOExitDisplay = exitDisplay;
            csm.m_gOSubSetting = bar;
            csm.m_gOSubSettingButton = barButton;
        }

        // A bust with its ID button, play-style button, icon tag, name tag, frame and confirmation.
        static BustSelection MakeBust(int a_iPlayer)
        {
            Vector2 v2Pos = s_v2BustPos[a_iPlayer];
            GameObject go = SceneKit.Make("Bust P" + (a_iPlayer + 1), null, v2Pos.x, v2Pos.y);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Animator>();

            GameObject idTag = SceneKit.Make("ID Button", go.transform, s_v2IDButton.x, s_v2IDButton.y, "Character", c_iButtonLayer);
            idTag.AddComponent<SpriteRenderer>();
            idTag.AddComponent<Animator>();
            Box(idTag, 3f, 1f);
            idTag.AddComponent<BustIDButton>().m_IDNumber = a_iPlayer + 1;

            GameObject playStyleTag = SceneKit.Make("Play Style Button", go.transform, s_v2PlayStyleButton.x, s_v2PlayStyleButton.y, "Character", c_iButtonLayer);
            playStyleTag.AddComponent<SpriteRenderer>();
            playStyleTag.AddComponent<Animator>();
            Box(playStyleTag, 3f, 1f);
            playStyleTag.AddComponent<BustPlayStyleButton>();

            GameObject iconTag = SceneKit.Make("Icon Tag", go.transform, s_v2IconTag.x, s_v2IconTag.y);
            iconTag.AddComponent<SpriteRenderer>();
            iconTag.AddComponent<Animator>();

            GameObject nameTag = SceneKit.Make("Name Tag", go.transform, s_v2NameTag.x, s_v2NameTag.y);
            nameTag.AddComponent<SpriteRenderer>();
            nameTag.AddComponent<Animator>();
            nameTag.AddComponent<NameCoreButton>();

            GameObject frame = SceneKit.Make("Frame", go.transform);
            frame.AddComponent<SpriteRenderer>();
            frame.AddComponent<Animator>();

            GameObject confirmation = SceneKit.Make("Confirmation", go.transform, 0f, -1.5f);
            confirmation.AddComponent<SpriteRenderer>();

            BustSelection bust = go.AddComponent<BustSelection>();
            bust.m_IDTag = idTag;
            bust.m_PlayStyleTag = playStyleTag;
            bust.m_CharacterIconTag = iconTag;
            bust.m_NameTag = nameTag;
            bust.m_gOFrame = frame;
            bust.m_Confirmation = confirmation;
            return bust;
        }

        static void MakeArrow(string a_Name, float a_fX, bool a_bIncrement, GameObject a_Manager)
        {
            GameObject go = SceneKit.Make(a_Name, null, a_fX, -7f, "Item Container", c_iButtonLayer);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Animator>();
            Box(go, 1f, 1f);
            CSUIArrow arrow = go.AddComponent<CSUIArrow>();
            arrow.m_CharSelectManager = a_Manager;
            arrow.m_bIncrement = a_bIncrement;
        }

        static void Box(GameObject a_Object, float a_fWidth, float a_fHeight)
        {
            a_Object.AddComponent<BoxCollider2D>().size = new Vector2(a_fWidth, a_fHeight);
        }
    }
}
