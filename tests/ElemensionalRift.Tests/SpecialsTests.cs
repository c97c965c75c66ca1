using System.Linq;
using BelneTra;
using ERCharManager;
using ProjectileBase;
using UnityEngine;
using Xunit;

namespace ElemensionalRift.Tests
{
    /// <summary>
    /// Covers each fighter's specials end to end: damage, projectile lifetimes, gauge costs and
    /// ailments. Slot 0 is Drake and answers to "P1" inputs; slot 1 is Kaizen and answers to "P2"
    /// inputs. Every test restarts the scene, so no state carries over between them.
    /// </summary>
    public class SpecialsTests
    {
        // Random.seed values after which the hit's two draws (damage spread, then ailment roll) make every ailment roll
        // succeed (the second draw is below 1/32), or fail (above 0.8).
        const int c_iAilmentSeed = 62;
        const int c_iNoAilmentSeed = 0;

        /// <summary>
        /// Builds the input-name prefix, for example "P2" for input ID 2, which goes in front of "
        /// Jump", " Vertical" and the other inputs.
        /// </summary>
        static string Player(CharacterBase a_Fighter) { return "P" + a_Fighter.m_iInputID; }

        // A fresh fight whose gauges have regenerated past one special's cost (10) in 5 seconds, with the attacker at
        // x = 30 and the other fighter where this attack reaches it.
        static CharacterBase Ready(int a_iAttackerSlot, eCharacterState a_Attack, out CharacterBase a_Victim)
        {
            Game.Start("Gameplay");
            // The timings here assume 60 frames a second, so 300 frames are the 5 seconds of
            // regeneration.
            Game.Frames(300);
            CharacterBase attacker = Game.Fighter(a_iAttackerSlot);
            // There are only two slots, 0 and 1, so the victim is always the other fighter.
            a_Victim = Game.Fighter(1 - a_iAttackerSlot);
            Game.Place(attacker, 30f);
            Game.Place(a_Victim, 30f + Reach(attacker is Kaizen, a_Attack));
            Game.Frames(20);
            return attacker;
        }
        /// <summary>
        /// Gives the distance ahead of the attacker at which each attack reaches the other fighter.
        /// The default of 0.4 serves the plain attacks, such as Drake's ducking attack in the
        /// theory below.
        /// </summary>
        static float Reach(bool a_bKaizen, eCharacterState a_Attack)
        {
            switch (a_Attack)
            {
                case eCharacterState.ePSStandSpecial: return a_bKaizen ? 3f : 1f;
                case eCharacterState.ePSDuckSpecial: return a_bKaizen ? 1.125f : 0.25f;
                case eCharacterState.ePSUpSpecial: return a_bKaizen ? 0.6f : 2f;
                case eCharacterState.ePSJumpSpecial: return a_bKaizen ? 3f : 5.5f;
                default: return 0.4f;
            }
        }

        // Presses Elemental (or Attack) with the stick as the attack needs; a jumping special hops first and fires rising.
        static void Fire(CharacterBase a_Attacker, eCharacterState a_Attack)
        {
            string player = Player(a_Attacker);
            if (a_Attack == eCharacterState.ePSJumpSpecial)
            {
                Game.Press(player + " Jump");
                Game.Frames(12);
            }
            bool down = a_Attack == eCharacterState.ePSDuckSpecial || a_Attack == eCharacterState.ePSDuckAttack;
            // Sets the stick to -1 for the ducking moves, +1 for the up special, and 0 otherwise.
            Input.SetAxis(player + " Vertical", down ? -1f : a_Attack == eCharacterState.ePSUpSpecial ? 1f : 0f);
            Game.Press(player + (a_Attack == eCharacterState.ePSDuckAttack ? " Attack" : " Elemental"));
            // Centres the stick again so it does not stay held into the frames that follow.
            Input.SetAxis(player + " Vertical", 0f);
            // Checks the state straight after the press, so the move must start within Game.Press
            // itself.
            Assert.Equal(a_Attack, a_Attacker.m_PlayState);
        }

        /// <summary>
        /// Unity names instantiated prefab copies with "(Clone)". Find returns null once the copy
        /// is destroyed or inactive.
        /// </summary>
        static GameObject Spawned(string a_Prefab) { return GameObject.Find(a_Prefab + "(Clone)"); }

        // Runs frames until the victim is hurt; returns the health it gained. With a seed, Random starts from it on
        // every frame, so the hit's rolls come from it.
        static float WaitForHit(CharacterBase a_Victim, int a_iMaxFrames, int a_iSeed = -1)
        {
            float before = a_Victim.m_fHealth;
            for (int i = 0; i < a_iMaxFrames && a_Victim.m_PlayState != eCharacterState.ePSInjured; i++)
            {
                if (a_iSeed >= 0) UnityEngine.Random.seed = a_iSeed;
                Game.Frames(1);
            }
            Assert.Equal(eCharacterState.ePSInjured, a_Victim.m_PlayState);
            // Health counts up from 0 as damage is taken, so a positive rise is the damage dealt.
            return a_Victim.m_fHealth - before;
        }
        static void WaitUntilIdle(CharacterBase a_Fighter)
        {
            // Gives up silently after 300 frames, and the caller carries on even if the fighter is
            // still not idle.
            for (int i = 0; i < 300 && a_Fighter.m_PlayState != eCharacterState.ePSIdle; i++) Game.Frames(1);
        }

        // Damage = power * attacker's stat / victim's defence, spread by the attack's randomize range.
        static void AssertDamage(float a_fRise, float a_fPower, float a_fAttack, float a_fDefence, float a_fRange)
        {
            float damage = a_fPower * a_fAttack / a_fDefence;
            // Example: Kaizen's funnel is 16.5 * 140 / 120 = 19.25, and a range of 0.125 allows
            // ±6.25%, so 18.05 to 20.45. The 0.001 only absorbs float rounding.
            Assert.InRange(a_fRise, damage * (1f - a_fRange / 2f) - 0.001f, damage * (1f + a_fRange / 2f) + 0.001f);
        }

        // The fill of a fighter's elemental gauge as its HUD draws it, from empty (0) to full (1).
        static GUI.Call GaugeFill(CharacterBase a_Fighter)
        {
            // Takes the last gauge draw in this fighter's HUD column, at x = Screen.width / 6 *
            // input ID, so the newest frame wins.
            return GUI.Drawn.Last(c => c.texture != null && c.texture.name == "Elemental Gauge" && c.rect.x == Screen.width / 6f * a_Fighter.m_iInputID);
        }
        /// <summary>
        /// A full gauge is 64 pixels high. Multiply the fill by the capacity to get units: 135 for
        /// Kaizen and 90 for Drake, as these tests do.
        /// </summary>
        static float Gauge(CharacterBase a_Fighter) { return GaugeFill(a_Fighter).rect.height / 64f; }

        [Fact]
        public void KaizenSpecialsHitDrakeAndEnd()
        {
            CharacterBase drake;
            // The gust flies and speeds up; its power grows with its speed from 4 towards 21. It disperses where it
            // hits, stopping with its sound, and is gone 13 frames later.
            CharacterBase kaizen = Ready(1, eCharacterState.ePSStandSpecial, out drake);
            Fire(kaizen, eCharacterState.ePSStandSpecial);
            // The bounds run from 4 * 140 / 120 * 31/32 ≈ 4.52 up to 21 * 140 / 120 = 24.5.
            Assert.InRange(WaitForHit(drake, 60), 4f * 140f / 120f * (1f - 1f / 32f), 21f * 140f / 120f);
            GameObject gust = Spawned("Kaizen Stand Special");
            Assert.Equal(Vector2.zero, gust.GetComponent<Rigidbody2D>().velocity);
            Assert.Equal("Kaizen Stand Special Dispurse", gust.GetComponent<AudioSource>().clip.name);
            Game.Frames(1);
            Assert.True(gust.GetComponent<Animator>().GetBool("Impact"));
            Game.Frames(13);
            Assert.False(gust);
            Game.AssertNoExceptions();

            // The funnel rises in front of him: power 16.5, pulling Drake in; it shrinks from its 80th frame, gone at 96.
            kaizen = Ready(1, eCharacterState.ePSDuckSpecial, out drake);
            Fire(kaizen, eCharacterState.ePSDuckSpecial);
            AssertDamage(WaitForHit(drake, 60), 16.5f, 140f, 120f, 0.125f);
            Game.Frames(5);
            // Drake started 1.125 ahead of Kaizen, so being nearer than that means the funnel
            // pulled him in.
            Assert.True(drake.transform.position.x < 30f + 1.125f);
            GameObject funnel = Spawned("Kaizen Down Special");
            Assert.True(funnel.transform.Find("Funnel").GetComponent<SpriteRenderer>().enabled);
            Game.Frames(80);
            Assert.True(funnel.transform.localScale.y < 1f);
            Game.Frames(15);
            Assert.False(funnel);
            Game.AssertNoExceptions();

            // The jumping gust flies down ahead of him at 45 degrees and disperses on Drake like the standing one; its power
            // grows with its speed along that slant, from 5 at 4 towards 33 at 48. It speeds up by 22 a second, so it hits
            // one step faster than it was last seen.
            kaizen = Ready(1, eCharacterState.ePSJumpSpecial, out drake);
            Fire(kaizen, eCharacterState.ePSJumpSpecial);
            float before = drake.m_fHealth, speed = 0f;
            for (int i = 0; i < 60 && drake.m_PlayState != eCharacterState.ePSInjured; i++, Game.Frames(1))
                if ((gust = Spawned("Kaizen Jump Special")) != null) speed = gust.GetComponent<Rigidbody2D>().velocity.magnitude + 22f / 60f;
            Assert.Equal(eCharacterState.ePSInjured, drake.m_PlayState);
            // Power runs linearly from 5 at speed 4 to 33 at 48. For example, at speed 26 the
            // power is 5 + 28 * 22 / 44 = 19.
            AssertDamage(drake.m_fHealth - before, 5f + 28f * (speed - 4f) / 44f, 140f, 120f, 0.0625f);
            Assert.Equal(Vector2.zero, gust.GetComponent<Rigidbody2D>().velocity);
            Game.Frames(14);
            Assert.False(gust);
            Game.AssertNoExceptions();

            // The up special lifts him in a whirl with its sound: his own hit box (power 17) strikes Drake beside him,
            // and the gusts drawn around him each fade within 12 frames.
            kaizen = Ready(1, eCharacterState.ePSUpSpecial, out drake);
            Fire(kaizen, eCharacterState.ePSUpSpecial);
            Assert.Equal("Kaizen Up Special", kaizen.GetComponent<AudioSource>().clip.name);
            AssertDamage(WaitForHit(drake, 30), 17f, 140f, 120f, 0.125f);
            Game.Frames(30);
            Assert.NotNull(Spawned("Kaizen Up Special"));
            Assert.True(kaizen.transform.position.y > 4f);
            Game.Frames(25);
            Assert.Null(Spawned("Kaizen Up Special"));
            Game.AssertNoExceptions();
        }

        [Fact]
        public void DrakeSpecialsHitKaizenAndEnd()
        {
            CharacterBase kaizen;
            // The shield grows to 1.5 in front of him and shrinks away within 24 frames; it does nothing to Kaizen in it.
            CharacterBase drake = Ready(0, eCharacterState.ePSStandSpecial, out kaizen);
            Fire(drake, eCharacterState.ePSStandSpecial);
            Game.Frames(14);
            GameObject shield = Spawned("Drake Stand Special");
            Assert.Equal(1.5f, shield.transform.localScale.x);
            Game.Frames(18);
            Assert.False(shield);
            // A health of 0 means Kaizen took no damage at all.
            Assert.Equal(0f, kaizen.m_fHealth);
            Assert.Equal(eCharacterState.ePSIdle, kaizen.m_PlayState);
            Game.AssertNoExceptions();

            // The trap he digs catches Kaizen standing on it: no damage (power 0) but a long stun; it bursts into two
            // sprays that fly apart and are gone after 74 frames.
            drake = Ready(0, eCharacterState.ePSDuckSpecial, out kaizen);
            Fire(drake, eCharacterState.ePSDuckSpecial);
            // With power 0 the hit still puts Kaizen in the injured state, but his health does not
            // rise.
            Assert.Equal(0f, WaitForHit(kaizen, 30));
            Game.Frames(1);
            Assert.Null(Spawned("Drake Down Special"));
            GameObject spray1 = Spawned("Drake Down Special Dispurse 1"), spray2 = Spawned("Drake Down Special Dispurse 2");
            Game.Frames(20);
            Assert.True(spray1.transform.position.x > spray2.transform.position.x + 1f);
            Assert.Equal(eCharacterState.ePSInjured, kaizen.m_PlayState);
            Game.Frames(60);
            Assert.False(spray1);
            Assert.False(spray2);
            Game.AssertNoExceptions();

            // The beam, after its flare, shoots forward and grows to 24 x 1 in 11 frames, then holds: power 5; it is
            // gone after 49 frames.
            drake = Ready(0, eCharacterState.ePSUpSpecial, out kaizen);
            Fire(drake, eCharacterState.ePSUpSpecial);
            Assert.NotNull(Spawned("Drake Up Special Prep"));
            // 5 * 72 / 118 ≈ 3.05, and ±10% of that allows 2.75 to 3.36.
            AssertDamage(WaitForHit(kaizen, 40), 5f, 72f, 118f, 0.2f);
            Assert.Null(Spawned("Drake Up Special Prep"));
            GameObject beam = Spawned("Drake Up Special");
            Game.Frames(20);
            Assert.Equal(new Vector3(24f, 1f, 1f), beam.transform.localScale);
            Game.Frames(29);
            Assert.False(beam);
            Game.AssertNoExceptions();

            // The shot he spits down from the air (his attack stat against Kaizen's elemental defence): power 5; it
            // stops reddened where it hits and is gone 10 frames later. Its poison roll fails here: the hit alone.
            drake = Ready(0, eCharacterState.ePSJumpSpecial, out kaizen);
            Fire(drake, eCharacterState.ePSJumpSpecial);
            // 5 * 133 / 118 ≈ 5.64, spread ±6.25%.
            AssertDamage(WaitForHit(kaizen, 60, c_iNoAilmentSeed), 5f, 133f, 118f, 0.125f);
            GameObject shot = Spawned("Drake Jump Special");
            Assert.Equal(Vector2.zero, shot.GetComponent<Rigidbody2D>().velocity);
            Assert.Equal(new Color(1f, 0.25f, 0.25f, 1f), shot.GetComponent<SpriteRenderer>().color);
            Game.Frames(11);
            Assert.False(shot);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void DrakeBeamAfterAStandingAttackStrikesWithItsOwnEmptyHitBox()
        {
            // His standing attack strikes half a unit ahead of him, 9 off a guard's gauge; his beam's own hit box is
            // empty and on him. Kaizen guarding half a unit ahead afterwards loses to the beam only its blocked drain (2),
            // besides what guarding uses (5 a second).
            CharacterBase kaizen;
            CharacterBase drake = Ready(0, eCharacterState.ePSUpSpecial, out kaizen);
            // Kaizen stands 10 away, so this standing attack misses; it only comes before the
            // beam.
            Game.Place(kaizen, 40f);
            Game.Press("P1 Attack");
            Assert.Equal(eCharacterState.ePSStandAttack, drake.m_PlayState);
            WaitUntilIdle(drake);
            Game.Place(drake, 30f);
            Game.Place(kaizen, 30.5f);
            Input.SetButton("P2 Guard", true);
            Game.Frames(20);
            float before = Gauge(kaizen);
            Fire(drake, eCharacterState.ePSUpSpecial);
            Game.Frames(39);
            Input.SetButton("P2 Guard", false);
            Assert.Equal(eCharacterState.ePSGuard, kaizen.m_PlayState);
            // Guarding covers the press frame plus 39 frames, 40 in all, so the expected loss is 2
            // + 5 * 40 / 60 ≈ 5.33 units of Kaizen's 135.
            Assert.InRange((before - Gauge(kaizen)) * 135f, 2f + 5f * 40f / 60f - 0.1f, 2f + 5f * 40f / 60f + 0.1f);
        }

        [Fact]
        public void DrakeShieldTakesInKaizenGustForGauge()
        {
            CharacterBase kaizen;
            CharacterBase drake = Ready(0, eCharacterState.ePSStandSpecial, out kaizen);
            // Kaizen turns to face Drake from 4 away and blows a gust; Drake raises his shield as it comes.
            Game.Hold("P2 Horizontal", -1f, 1);
            Game.Place(kaizen, 34f);
            Game.Frames(20);
            Fire(kaizen, eCharacterState.ePSStandSpecial);
            // The two frames let the gust get under way before the shield goes up.
            Game.Frames(2);
            float before = Gauge(drake);
            Fire(drake, eCharacterState.ePSStandSpecial);
            // Stops at the first frame that logs the absorb, or after 40 frames.
            for (int i = 0; i < 40 && !Game.Logged("Absorb Amount"); i++) Game.Frames(1);

            // The gust is gone before reaching him; he paid 10 for the shield and took in 4 x its blocked drain (3).
            Assert.True(Game.Logged("Absorb Amount = 12"));
            Game.Frames(1);
            Assert.Null(Spawned("Kaizen Stand Special"));
            Assert.Equal(0f, drake.m_fHealth);
            // The net gain is 12 - 10 = 2 units of Drake's 90, which is about 0.0222 of the fill,
            // compared to 4 decimal places.
            Assert.Equal(before + (12f - 10f) / 90f, Gauge(drake), 4);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void SpecialWithTooLittleGaugeFailsAndEmptiesItThenItRegeneratesAfterABreather()
        {
            Game.Start("Gameplay");
            Game.Frames(150);
            CharacterBase kaizen = Game.Fighter(1);
            float gauge = Gauge(kaizen);
            // After 150 frames the gauge must hold something, yet stay under the cost: 10 / 135 ≈
            // 0.074.
            Assert.InRange(gauge, 0.01f, 10f / 135f);

            // Short of the cost (10): no special, the gauge empties and flashes black.
            Game.Press("P2 Elemental");
            Assert.NotEqual(eCharacterState.ePSStandSpecial, kaizen.m_PlayState);
            Assert.Equal(0f, Gauge(kaizen), 3);
            Assert.Equal(Color.black, GaugeFill(kaizen).color);
            Game.Frames(1);
            Assert.Null(Spawned("Kaizen Stand Special"));

            // For 90 frames after an elemental attempt it regenerates at 0.5 a second, then at 3.125.
            Game.Frames(89);
            // The press frame plus 89 frames make 90 frames, which is 1.5 s at 0.5 a second: 0.75
            // units, or about 0.0056 of the fill.
            Assert.Equal(0.5f * 1.5f / 135f, Gauge(kaizen), 3);
            Game.Frames(60);
            // A further 60 frames at 3.125 give 3.875 units in all, about 0.0287 of the fill.
            Assert.Equal((0.5f * 1.5f + 3.125f) / 135f, Gauge(kaizen), 3);
        }

        /// <summary>
        /// Any ailment not listed, Poison included, falls to the poison particles.
        /// </summary>
        static ParticleSystem Particles(CharacterBase a_Fighter, eAilment a_Ailment)
        {
            switch (a_Ailment)
            {
                case eAilment.eAilSlump: return a_Fighter.m_PESlump.GetComponent<ParticleSystem>();
                case eAilment.eAilBurden: return a_Fighter.m_PEBurden.GetComponent<ParticleSystem>();
                case eAilment.eAilDizzy: return a_Fighter.m_PEDizzy.GetComponent<ParticleSystem>();
                case eAilment.eAilMystify: return a_Fighter.m_PEMystify.GetComponent<ParticleSystem>();
                default: return a_Fighter.m_PEPoison.GetComponent<ParticleSystem>();
            }
        }

        // What an ailment slows or adds, measured on the fighter standing at x = 30: gauge regenerated in a second
        // (Slump), jump height (Burden), top walking speed (Mystify), health gained in a second (Poison). Dizzy only
        // shows its icon.
        static float Effect(CharacterBase a_Fighter, eAilment a_Ailment)
        {
            // Every measurement starts idle, at the same spot, after 5 settling frames, so the
            // readings during and after the ailment compare alike.
            WaitUntilIdle(a_Fighter);
            Game.Place(a_Fighter, 30f);
            Game.Frames(5);
            string player = Player(a_Fighter);
            float start;
            switch (a_Ailment)
            {
                case eAilment.eAilSlump:
                    start = Gauge(a_Fighter);
                    Game.Frames(60);
                    return Gauge(a_Fighter) - start;
                case eAilment.eAilBurden:
                    start = a_Fighter.transform.position.y;
                    float top = start;
                    Game.Press(player + " Jump");
                    for (int i = 0; i < 60; i++, Game.Frames(1)) top = Mathf.Max(top, a_Fighter.transform.position.y);
                    return top - start;
                case eAilment.eAilMystify:
                    // Holds right for 30 frames before reading the horizontal speed.
                    Game.Hold(player + " Horizontal", 1f, 30);
                    return a_Fighter.GetComponent<Rigidbody2D>().velocity.x;
                case eAilment.eAilPoison:
                    start = a_Fighter.m_fHealth;
                    Game.Frames(60);
                    return a_Fighter.m_fHealth - start;
                default:
                    return 0f;
            }
        }

        [Theory]
        [InlineData(1, eCharacterState.ePSStandSpecial, eAilment.eAilSlump, 0.25f)]
        [InlineData(1, eCharacterState.ePSJumpSpecial, eAilment.eAilBurden, 0.625f * 0.625f)]
        [InlineData(1, eCharacterState.ePSUpSpecial, eAilment.eAilDizzy, 0f)]
        [InlineData(1, eCharacterState.ePSDuckSpecial, eAilment.eAilMystify, 0.875f)]
        [InlineData(0, eCharacterState.ePSUpSpecial, eAilment.eAilMystify, 0.875f)]
        [InlineData(0, eCharacterState.ePSJumpSpecial, eAilment.eAilPoison, 0f)]
        [InlineData(0, eCharacterState.ePSDuckAttack, eAilment.eAilPoison, 0f)]
        public void AilmentRollTurnsParticlesOnForItsLength(int a_iAttackerSlot, eCharacterState a_Attack, eAilment a_Ailment, float a_fEffectRatio)
        {
            CharacterBase victim;
            CharacterBase attacker = Ready(a_iAttackerSlot, a_Attack, out victim);
            Fire(attacker, a_Attack);
            WaitForHit(victim, 60, c_iAilmentSeed);
            int hitFrame = Time.frameCount;
            Assert.True(Particles(victim, a_Ailment).isPlaying);
            Game.Frames(1);
            Assert.True(GUI.Drawn.Any(c => c.texture != null && c.texture.name == "Ailments"));

            float during = Effect(victim, a_Ailment);
            Assert.True(Particles(victim, a_Ailment).isPlaying);
            while (Particles(victim, a_Ailment).isPlaying && Time.frameCount < hitFrame + 400) Game.Frames(1);
            // Dizzy lasts until the hit's dizzy power (111) drains at Drake's 42.5 a second; the others 300 frames from
            // the victim's frame of the hit (a projectile's hit comes in the physics step, before the victim's Update).
            if (a_Ailment == eAilment.eAilDizzy) Assert.InRange(Time.frameCount - hitFrame, 150, 160);
            else Assert.InRange(Time.frameCount - hitFrame, 299, 300);
            Game.Frames(1);
            Assert.False(GUI.Drawn.Any(c => c.texture != null && c.texture.name == "Ailments"));

            // Slump, Burden and Mystify scale what they slow by the given ratio; Poison adds 0.07 health a second.
            float after = Effect(victim, a_Ailment);
            // Health gained in a second while poisoned exceeds the gain afterwards by 0.07,
            // compared to 2 decimal places.
            if (a_Ailment == eAilment.eAilPoison) Assert.Equal(0.07f, during - after, 2);
            else if (a_fEffectRatio > 0f) Assert.InRange(during / after, a_fEffectRatio - 0.02f, a_fEffectRatio + 0.02f);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void FailedAilmentRollLeavesTheVictimClear()
        {
            CharacterBase drake;
            CharacterBase kaizen = Ready(1, eCharacterState.ePSStandSpecial, out drake);
            Fire(kaizen, eCharacterState.ePSStandSpecial);
            // The seeded rolls still deal damage, but no ailment takes hold.
            Assert.True(WaitForHit(drake, 60, c_iNoAilmentSeed) > 0f);
            Game.Frames(1);
            Assert.False(drake.m_PESlump.GetComponent<ParticleSystem>().isPlaying);
            Assert.False(GUI.Drawn.Any(c => c.texture != null && c.texture.name == "Ailments"));
        }
    }
}
