using BelneTra;
using ProjectileBase.Drake;
using ProjectileBase.Kaizen_Down;
using ProjectileBase.Kaizen_Jump;
using ProjectileBase.Kaizen_Stand;
using ProjectileBase.Kaizen_Up;
using UnityEngine;

namespace Scenes
{
    // The fighters' elemental attacks: the projectile prefabs each script reads, wired on Kaizen and Drake.
    // Projectiles sit on the default layer, outside every mask the fighters use, and are tagged "Projectile" where the
    // scripts take them for one; the visual-only ones (Kaizen's up gusts, Drake's beam flare and dig spray) are not.
    public static partial class GameplayScene
    {
        const string c_szProjectileTag = "Projectile";

        static partial void BuildKaizenSpecials(Kaizen a_Kaizen)
        {
            a_Kaizen.m_pFStandSpecial = KaizenGustPrefab("Kaizen Stand Special");
            a_Kaizen.m_pFStandSpecial.AddComponent<Projectile_Kaizen_Stand>().m_SFXDispurse = SceneKit.Clip("Kaizen Stand Special Dispurse");
            a_Kaizen.m_pFJumpSpecial = KaizenGustPrefab("Kaizen Jump Special");
            a_Kaizen.m_pFJumpSpecial.AddComponent<Projectile_Kaizen_Jump>().m_SFXDispurse = SceneKit.Clip("Kaizen Jump Special Dispurse");
            a_Kaizen.m_SFXUpSpecial = SceneKit.Clip("Kaizen Up Special");

            // The funnel: a trigger as tall as its growth height, rising from the ground in front of him; the script
            // turns its three sprites on once it is born.
            a_Kaizen.m_pFDownSpecial = SceneKit.Prefab("Kaizen Down Special", p =>
            {
                p.tag = c_szProjectileTag;
                BoxCollider2D box = p.AddComponent<BoxCollider2D>();
                box.isTrigger = true;
                box.offset = new Vector2(0f, 0.75f);
                box.size = new Vector2(0.75f, 1.5f);
                Projectile_Kaizen_Down funnel = p.AddComponent<Projectile_Kaizen_Down>();
                funnel.m_GOFunnel = HiddenSprite("Funnel", p.transform);
                funnel.m_GOCurrent_Background = HiddenSprite("Current Background", p.transform);
                funnel.m_GOCurrent_Foreground = HiddenSprite("Current Foreground", p.transform);
            });

            // The up special's rising gusts: sprites only, his own hit box does the damage.
            a_Kaizen.m_pFUpSpecial = SceneKit.Prefab("Kaizen Up Special", p =>
            {
                Projectile_Kaizen_Up gust = p.AddComponent<Projectile_Kaizen_Up>();
                gust.m_GOBackgroundSprite = SceneKit.Make("Background", p.transform);
                gust.m_GOBackgroundSprite.AddComponent<SpriteRenderer>();
                gust.m_GOForegroundSprite = SceneKit.Make("Foreground", p.transform);
                gust.m_GOForegroundSprite.AddComponent<SpriteRenderer>();
            });
        }

        // A gust that flies off and speeds up (the caller adds its script): a body without gravity; a trigger box clear of
        // Kaizen where he releases it, so that the speed its script reads for the damage is still its own when it hits (a
        // solid box would have lost it to the contact); its animation, and the source of the sound it plays as it disperses.
        static GameObject KaizenGustPrefab(string a_Name)
        {
            return SceneKit.Prefab(a_Name, p =>
            {
                p.tag = c_szProjectileTag;
                Rigidbody2D body = p.AddComponent<Rigidbody2D>();
                body.gravityScale = 0f;
                body.freezeRotation = true;
                BoxCollider2D box = p.AddComponent<BoxCollider2D>();
                box.isTrigger = true;
                box.size = new Vector2(0.5f, 0.5f);
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<Animator>();
                p.AddComponent<AudioSource>();
            });
        }

        static GameObject HiddenSprite(string a_Name, Transform a_Parent)
        {
            GameObject sprite = SceneKit.Make(a_Name, a_Parent);
            sprite.AddComponent<SpriteRenderer>().enabled = false;
            return sprite;
        }

        static partial void BuildDrakeSpecials(Drake a_Drake)
        {
            // The shield: a trigger that takes in the projectiles reaching it.
            a_Drake.m_pFStandSpecial = SceneKit.Prefab("Drake Stand Special", p =>
            {
                p.tag = c_szProjectileTag;
                p.AddComponent<CircleCollider2D>().isTrigger = true;
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<Projectile_Drake_Stand>();
            });

            // The trap he digs in front of his feet, reaching above the ground while it sinks; it bursts into two sprays.
            a_Drake.m_pFDownSpecial = SceneKit.Prefab("Drake Down Special", p =>
            {
                p.tag = c_szProjectileTag;
                BoxCollider2D box = p.AddComponent<BoxCollider2D>();
                box.isTrigger = true;
                box.offset = new Vector2(0f, 0.25f);
                box.size = new Vector2(0.5f, 0.75f);
                p.AddComponent<SpriteRenderer>();
                Projectile_Drake_Duck trap = p.AddComponent<Projectile_Drake_Duck>();
                trap.pF_Dispurse1 = DrakeDispursePrefab("Drake Down Special Dispurse 1", true);
                trap.pF_Dispurse2 = DrakeDispursePrefab("Drake Down Special Dispurse 2", false);
                trap.m_LMMovingPlatform = c_iMovingPlatformMask;
            });

            // The flare before the beam, and the beam: a trigger reaching forward from where it starts, growing long.
            a_Drake.m_pFUpSpecialPrep = SceneKit.Prefab("Drake Up Special Prep", p =>
            {
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<Projectile_Drake_Up_Prep>();
            });
            a_Drake.m_pFUpSpecial = SceneKit.Prefab("Drake Up Special", p =>
            {
                p.tag = c_szProjectileTag;
                BoxCollider2D box = p.AddComponent<BoxCollider2D>();
                box.isTrigger = true;
                box.offset = new Vector2(0.5f, 0f);
                box.size = new Vector2(1f, 0.5f);
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<Projectile_Drake_Up>();
            });

            // The shot he spits downward from the air: a small falling body.
            a_Drake.m_pFJumpSpecial = SceneKit.Prefab("Drake Jump Special", p =>
            {
                p.tag = c_szProjectileTag;
                p.AddComponent<Rigidbody2D>().freezeRotation = true;
                p.AddComponent<BoxCollider2D>().size = new Vector2(0.25f, 0.25f);
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<Projectile_Drake_Jump>().m_SFXImpact = SceneKit.Clip("Drake Jump Special Impact");
            });
        }

        static GameObject DrakeDispursePrefab(string a_Name, bool a_bDispurse1)
        {
            return SceneKit.Prefab(a_Name, p =>
            {
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<Projectile_Drake_Duck_Dispurse>().m_bDispurse1 = a_bDispurse1;
            });
        }
    }
}
