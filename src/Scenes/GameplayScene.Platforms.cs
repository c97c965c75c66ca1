using BreakPlatformManager;
using PlatformManager;
using Platforms;
using Platforms.Breakable;
using Platforms.Moving;
using Platforms.Weight;
using Splinter;
using UnityEngine;

namespace Scenes
{
    // The Honden's platforms: the breakable platforms and their manager left of the Haiden, the weight clouds and their
    // manager further left, and the moving platform right of the Haiden.
    public static partial class GameplayScene
    {
        // A platform's size, its top a jump above the ground; a breakable one breaks into three pieces.
        static readonly Vector2 c_v2PlatformSize = new Vector2(3f, 0.5f);
        /// <summary>
        /// 3 pieces of a 3-unit platform give 1-unit fragments.
        /// </summary>
        const int c_iFragments = 3;
        const float c_fPlatformY = 4.75f;

        static partial void BuildPlatforms()
        {
            // After a break, the next breakable platform slides down into place from above.
            BreakablePlatformManager breakables = SceneKit.Make("Breakable Platform Manager", null, -20f, c_fPlatformY).AddComponent<BreakablePlatformManager>();
            breakables.m_v2PosOffset = new Vector2(0f, 6f);
            breakables.m_pFSpawnablePlatforms = new[] { BreakablePlatformPrefab(SplinterGeneratorPrefab()) };

            // Further left at x -38, at the same height as the breakables.
            Kaizen_Weight_Cloud_Manager clouds = SceneKit.Make("Weight Cloud Manager", null, -38f, c_fPlatformY).AddComponent<Kaizen_Weight_Cloud_Manager>();
            clouds.pF_CloudPrefabs = new[] { WeightCloudPrefab() };

            // Back and forth between x 25 and x 35.
            GameObject moving = SceneKit.Make("Moving Platform", null, 25f, c_fPlatformY, "Platform", c_iLayerMovingPlatform);
            moving.AddComponent<BoxCollider2D>().size = c_v2PlatformSize;
            moving.AddComponent<AudioSource>();
            moving.AddComponent<SpriteRenderer>();
            PlatformMoving platform = moving.AddComponent<PlatformMoving>();
            platform.m_EndPos = new Vector2(35f, c_fPlatformY);
            StepSFX(platform, "Moving Platform Step");
        }

        // A breakable platform: one collider until it breaks, then the fragments beneath it fall apart.
        static GameObject BreakablePlatformPrefab(GameObject a_SplinterGenerator)
        {
            return SceneKit.Prefab("Breakable Platform", p =>
            {
                p.tag = "Platform";
                p.layer = c_iLayerPlatform;
                // The whole platform is one collider until it breaks; after that each piece
                // carries its own.
                p.AddComponent<PolygonCollider2D>().points = Rectangle(c_v2PlatformSize);
                p.AddComponent<AudioSource>();
                p.AddComponent<SpriteRenderer>();
                PlatformBreakable breakable = p.AddComponent<PlatformBreakable>();
                StepSFX(breakable, "Breakable Platform Step");
                breakable.m_SFXBreaking = SceneKit.Clip("Breakable Platform Breaking");

                // One clip shared by every fragment.
                AudioClip fragmentCollision = SceneKit.Clip("Platform Fragment Collision", 0.25f);
                float width = c_v2PlatformSize.x / c_iFragments;
                breakable.m_FragmentPieces = new GameObject[c_iFragments];
                for (int i = 0; i < c_iFragments; i++)
                {
                    // Centres the pieces across the platform: with width 1, x comes out as -1, 0
                    // and 1.
                    float x = (i + 0.5f) * width - c_v2PlatformSize.x / 2f;
                    GameObject fragment = SceneKit.Make("Fragment " + (i + 1), p.transform, x, 0f, "Platform", c_iLayerPlatform);
                    fragment.AddComponent<PolygonCollider2D>().points = Rectangle(new Vector2(width, c_v2PlatformSize.y));
                    Rigidbody2D body = fragment.AddComponent<Rigidbody2D>();
                    // Kinematic bodies ignore gravity and forces, so mass 10 and gravity scale 5
                    // only matter once the body is made dynamic.
                    body.isKinematic = true;
                    body.mass = 10f;
                    body.gravityScale = 5f;
                    fragment.AddComponent<AudioSource>();
                    fragment.AddComponent<SpriteRenderer>();
                    PlatformBrokenFragment piece = fragment.AddComponent<PlatformBrokenFragment>();
                    piece.m_SFXFragmentCollision = fragmentCollision;
                    piece.m_pFSplinterGenerator = a_SplinterGenerator;
                    breakable.m_FragmentPieces[i] = fragment;
                }
            });
        }

        // What a fragment throws when a fighter strikes it: splinters that fly off and vanish.
        static GameObject SplinterGeneratorPrefab()
        {
            GameObject splinter = SceneKit.Prefab("Splinter", p =>
            {
                p.AddComponent<Rigidbody2D>();
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<SplinterFragment>();
            });
            return SceneKit.Prefab("Splinter Generator", p =>
                p.AddComponent<Kaizen_HaidenRoof_SplinterGenerator>().m_pFSplinters = new[] { splinter });
        }

        // A weight cloud: it gives way under too much weight for too long.
        static GameObject WeightCloudPrefab()
        {
            return SceneKit.Prefab("Weight Cloud", p =>
            {
                p.tag = "Platform";
                p.layer = c_iLayerPlatform;
                p.AddComponent<BoxCollider2D>().size = c_v2PlatformSize;
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<ParticleSystem>();
                p.AddComponent<AudioSource>();
                PlatformWeight cloud = p.AddComponent<PlatformWeight>();
                StepSFX(cloud, "Weight Cloud Step");
                cloud.m_SFXLanding = SceneKit.Clip("Weight Cloud Landing");
                cloud.m_SFXDissolve = SceneKit.Clip("Weight Cloud Dissolve");
            });
        }

        // The step clip, which the platform's Start puts in its AudioSource.
        static void StepSFX(PlatformBase a_Platform, string a_Name)
        {
            a_Platform.m_ASStepSFX = SceneKit.Clip(a_Name, 0.25f);
        }

        // A polygon collider's corners for a box of that size.
        static Vector2[] Rectangle(Vector2 a_Size)
        {
            Vector2 h = a_Size / 2f;
            // Corners run counter-clockwise from bottom-left. For 3 × 0.5 they are (-1.5, -0.25),
            // (1.5, -0.25), (1.5, 0.25), (-1.5, 0.25).
            return new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) };
        }
    }
}
