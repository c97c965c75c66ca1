using BelneTra;
using ERCharManager;
using ItemManagement;
using UnityEngine;

namespace Scenes
{
    // "Gameplay": Kaizen's Honden stage, the fighters CharacterManager spawns, their HUD, and the camera that follows them.
    // Specials, items, platforms, screenshots and data come from other files of this partial class, through the hooks below.
    public static partial class GameplayScene
    {
        // Layers (Unity's user layers begin at 8) and the masks built from them.
        public const int c_iLayerLandscape = 8;         // "Landscape": the stage's ground and roof
        public const int c_iLayerPlatform = 9;          // "Platform": breakable and weight-cloud platforms
        public const int c_iLayerMovingPlatform = 10;   // "Moving Platform"
        public const int c_iLayerItem = 11;             // "Item"
        public const int c_iLayerCharacter = 12;        // "Character": fighters pass through each other
        // m_LMGroundDefine: everything a fighter stands on.
        public const int c_iGroundMask = (1 << c_iLayerLandscape) | (1 << c_iLayerPlatform) | (1 << c_iLayerMovingPlatform);
        // m_LMHitLayer: what melee hit boxes look for.
        public const int c_iHitMask = 1 << c_iLayerCharacter;
        // m_LMMovingPlatform: what carries a fighter standing on it.
        public const int c_iMovingPlatformMask = 1 << c_iLayerMovingPlatform;
        // m_LMItemMask: what a fighter picks up.
        public const int c_iItemMask = 1 << c_iLayerItem;

        // CharacterManager's prefab slots, by its eCMChar order less one: Kaizen first, Drake seventh.
        const int c_iCharacterSlots = 8;
        const int c_iKaizenSlot = 0;
        const int c_iDrakeSlot = 6;

        // Hooks for the parts that other files of this class add.
        static partial void BuildKaizenSpecials(Kaizen a_Kaizen);
        static partial void BuildDrakeSpecials(Drake a_Drake);
        static partial void BuildItems(ItemManager a_ItemManager);
        static partial void BuildPlatforms();
        static partial void BuildScreenshotsAndData(GameplayCamera a_Camera);

        public static void Build()
        {
            // Fighters on layer 12 never block or push one another. This is a world-wide physics
            // setting, not tied to any object built here.
            Physics2D.IgnoreLayerCollision(c_iLayerCharacter, c_iLayerCharacter);
            BuildStage();
            BuildPlatforms();

            CharacterManager characters = SceneKit.Make("Character Manager").AddComponent<CharacterManager>();
            // Both arrays use the same slot index, so a fighter's body and its death burst must go
            // in matching entries. The six other slots stay null.
            characters.pF_Character = new GameObject[c_iCharacterSlots];
            characters.pF_Character[c_iKaizenSlot] = KaizenPrefab();
            characters.pF_Character[c_iDrakeSlot] = DrakePrefab();
            characters.pF_CharacterDeath = new GameObject[c_iCharacterSlots];
            characters.pF_CharacterDeath[c_iKaizenSlot] = DeathExplosionPrefab("Kaizen Death Explosion");
            characters.pF_CharacterDeath[c_iDrakeSlot] = DeathExplosionPrefab("Drake Death Explosion");
            characters.tx_LargeCharGUI = SceneKit.Texture("Character Icons Large", 256, 128);
            characters.tx_SmallCharGUI = SceneKit.Texture("Character Icons Small", 64, 32);

            // Its items and spawn ranges come from GameplayScene.Items.
            ItemManager items = SceneKit.Make("Item Manager").AddComponent<ItemManager>();
            BuildItems(items);

            GameplayManager manager = SceneKit.Make("Gameplay Manager").AddComponent<GameplayManager>();
            manager.m_CharacterManager = characters;
            manager.m_ItemManager = items;

            // The camera starts at its lowest height; the background follows it.
            Camera camera = SceneKit.MainCamera();
            camera.transform.position = new Vector3(0f, 8.75f, -10f);
            // The background starts at the camera's x and y, 0 and 8.75, so the two line up before
            // GameplayCamera first moves it.
            GameObject background = SceneKit.Make("Background", null, 0f, 8.75f);
            background.AddComponent<SpriteRenderer>();
            GameplayCamera gameplayCamera = camera.gameObject.AddComponent<GameplayCamera>();
            gameplayCamera.m_pFBackground = background;
            manager.m_Camera = gameplayCamera;
            BuildScreenshotsAndData(gameplayCamera);
        }

        // Kaizen's Honden: the ground the two low spawn points stand over, and the roof pieces under the four high ones.
        public static void BuildStage()
        {
            GameObject ground = LandscapePiece("Honden Ground", new Vector2(-4f, 1f));
            // Centred at (-4, 1) and 90 by 2, the floor runs from x -49 to 41, and its top is at y
            // 2.
            ground.AddComponent<BoxCollider2D>().size = new Vector2(90f, 2f);

            GameObject roof = LandscapePiece("Haiden Roof", Vector2.zero);
            // Offsets are from the roof at the origin, so they act as world positions. This ledge
            // spans x -8 to 9 with its top at y 11. The next two span -16 to -10 (top 15) and 15
            // to 21 (top 7).
            RoofCollider(roof, new Vector2(0.5f, 10.5f), new Vector2(17f, 1f));
            RoofCollider(roof, new Vector2(-13f, 14.5f), new Vector2(6f, 1f));
            RoofCollider(roof, new Vector2(18f, 6.5f), new Vector2(6f, 1f));
        }

        static GameObject LandscapePiece(string a_Name, Vector2 a_Position)
        {
            GameObject piece = SceneKit.Make(a_Name, null, a_Position.x, a_Position.y, "Landscape", c_iLayerLandscape);
            piece.AddComponent<SpriteRenderer>();
            piece.AddComponent<AudioSource>();
            piece.AddComponent<Landscape>().m_ASStepSFX = SceneKit.Clip("Honden Step", 0.25f);
            return piece;
        }

        static void RoofCollider(GameObject a_Roof, Vector2 a_Offset, Vector2 a_Size)
        {
            BoxCollider2D box = a_Roof.AddComponent<BoxCollider2D>();
            box.offset = a_Offset;
            box.size = a_Size;
        }

        public static GameObject KaizenPrefab()
        {
            // Kaizen's box is 0.5625 by 1, centred 0.0625 right of and 0.125 above the pivot, so
            // its bottom is at y -0.375; Drake's box has the same bottom.
            GameObject prefab = CharacterPrefab<Kaizen>("Kaizen", new Vector2(0.0625f, 0.125f), new Vector2(0.5625f, 1f));
            BuildKaizenSpecials(prefab.GetComponent<Kaizen>());
            return prefab;
        }

        public static GameObject DrakePrefab()
        {
            GameObject prefab = CharacterPrefab<Drake>("Drake", new Vector2(-0.03125f, 0.125f), new Vector2(0.625f, 1f));
            BuildDrakeSpecials(prefab.GetComponent<Drake>());
            return prefab;
        }

        // A fighter: body, collider at its idle size, the children its script moves or reads,
        // the seven ailment particles, its HUD font and textures, and its layer masks.
        public static GameObject CharacterPrefab<T>(string a_Name, Vector2 a_IdleOffset, Vector2 a_IdleSize) where T : CharacterBase
        {
            return SceneKit.Prefab(a_Name, p =>
            {
                p.tag = "Character";
                // Layer 12 is the one c_iHitMask selects, and the one the self-collision rule in
                // Build covers.
                p.layer = c_iLayerCharacter;
                Rigidbody2D body = p.AddComponent<Rigidbody2D>();
                body.mass = 50f;
                body.gravityScale = 5f;
                // This keeps the body upright; only its position moves under physics.
                body.freezeRotation = true;
                BoxCollider2D box = p.AddComponent<BoxCollider2D>();
                box.offset = a_IdleOffset;
                box.size = a_IdleSize;
                p.AddComponent<Animator>();
                p.AddComponent<AudioSource>();
                p.AddComponent<SpriteRenderer>();

                T character = p.AddComponent<T>();
                // 0.3125 below the pivot, which is 0.0625 above the idle collider's bottom at
                // -0.375.
                character.m_TGroundCheck = SceneKit.Make("Ground Check", p.transform, 0f, -0.3125f).transform;
                character.m_THitBoxDetection = SceneKit.Make("Hit Box Detection", p.transform).transform;
                // Held 0.375 ahead; with the 0.3125 toss offset an item leaves at 0.6875, past the
                // idle collider's front edge at 0.34375 for Kaizen and 0.28125 for Drake.
                character.m_THeldItemPosition = SceneKit.Make("Held Item Position", p.transform, 0.375f, 0f).transform;
                character.m_THeadEquipPosition = SceneKit.Make("Head Equip Position", p.transform, 0f, 0.5f).transform;
                // Items leave this far ahead of where they are held, clear of the fighter's own collider.
                character.m_v2StandingItemTossLocalOffset = new Vector2(0.3125f, 0f);
                character.m_PEParalyze = AilmentParticles("Paralyze", p.transform);
                character.m_PEBurn = AilmentParticles("Burn", p.transform);
                character.m_PEMystify = AilmentParticles("Mystify", p.transform);
                character.m_PESlump = AilmentParticles("Slump", p.transform);
                character.m_PEPoison = AilmentParticles("Poison", p.transform);
                character.m_PEBurden = AilmentParticles("Burden", p.transform);
                character.m_PEDizzy = AilmentParticles("Dizzy", p.transform);

                character.m_GSHealthFont = SceneKit.Style(12, Color.white);
                character.m_T2DElementalGaugeGUI = SceneKit.Texture("Elemental Gauge", 64, 64);
                character.m_T2DAilmentGUI = SceneKit.Texture("Ailments", 256, 128);
                // Clip names are built from the fighter's name, as in "Kaizen Up Attack".
                character.m_SFXStandAttack = SceneKit.Clip(a_Name + " Stand Attack");
                character.m_SFXDuckAttack = SceneKit.Clip(a_Name + " Duck Attack");
                character.m_SFXUpAttack = SceneKit.Clip(a_Name + " Up Attack");
                character.m_SFXJumpAttack = SceneKit.Clip(a_Name + " Jump Attack");

                // These are bit masks, not layer numbers: ground is 256 + 512 + 1024 = 1792.
                // Passing a layer index such as 8 would select layer 3 instead.
                character.m_LMGroundDefine = c_iGroundMask;
                character.m_LMHitLayer = c_iHitMask;
                character.m_LMMovingPlatform = c_iMovingPlatformMask;
                character.m_LMItemMask = c_iItemMask;
            });
        }

        static GameObject AilmentParticles(string a_Ailment, Transform a_Character)
        {
            // Parented to the fighter, so each effect moves with it.
            GameObject particles = SceneKit.Make(a_Ailment + " Particles", a_Character);
            particles.AddComponent<ParticleSystem>();
            return particles;
        }

        // The burst left where a fighter faints: eight fragments that fly apart and fade.
        public static GameObject DeathExplosionPrefab(string a_Name)
        {
            return SceneKit.Prefab(a_Name, p =>
            {
                DeathExplosion explosion = p.AddComponent<DeathExplosion>();
                // Eight, to fill m_Fragment1 to m_Fragment8. Names count from 1, so fragments[0]
                // is "Fragment 1".
                GameObject[] fragments = new GameObject[8];
                for (int i = 0; i < fragments.Length; i++)
                {
                    fragments[i] = SceneKit.Make("Fragment " + (i + 1), p.transform);
                    fragments[i].AddComponent<SpriteRenderer>();
                }
                explosion.m_Fragment1 = fragments[0];
                explosion.m_Fragment2 = fragments[1];
                explosion.m_Fragment3 = fragments[2];
                explosion.m_Fragment4 = fragments[3];
                explosion.m_Fragment5 = fragments[4];
                explosion.m_Fragment6 = fragments[5];
                explosion.m_Fragment7 = fragments[6];
                explosion.m_Fragment8 = fragments[7];
            });
        }
    }
}
