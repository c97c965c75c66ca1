/*
 * Plays the Gameplay scene frame by frame and checks the fighters, HUD, attacks, knock-outs, AI
 * modes and camera. Each test starts with Game.Start, which resets the engine. A test that wants
 * Kaizen and Drake, or an AI in slot 2, builds the slot object right after that and before the
 * first frame, so the fighters made then follow it. Fighters are then moved with Game.Place,
 * mostly to x 30 and 30.4, and driven through Input. Attack presses one attack and checks its
 * state, and WaitForHit runs frames until the victim's health rises.
 */
using System.Linq;
using BelneTra;
using ERCharManager;
using PlayerSlot;
using UnityEngine;
using Xunit;

namespace ElemensionalRift.Tests
{
    public class GameplayTests
    {
        /// <summary>
        /// The six places where a fighter spawns or respawns. Spawn checks match a point by x
        /// alone, while the respawn check matches the whole point.
        /// </summary>
        static readonly Vector2[] s_SpawnPoints = { new Vector2(7f, 3.5f), new Vector2(-7f, 3.5f), new Vector2(-5f, 12f), new Vector2(-13f, 16f), new Vector2(6f, 12f), new Vector2(18f, 8f) };

        /// <summary>
        /// Counts the last frame's GUI calls that draw a texture of this name.
        /// </summary>
        static int TexturesDrawn(string a_Name) { return GUI.Drawn.Count(c => c.texture != null && c.texture.name == a_Name); }

        // The select screen's choices for a match started here: Kaizen for P1 and Drake, played as given, for P2.
        static void SelectKaizenAndDrake(eCMInput a_P2Input)
        {
            // Not marked to survive a scene load, because the scene is already loaded when this
            // runs.
            PlayerSlotObject pso = new GameObject("Player Slot Object").AddComponent<PlayerSlotObject>();
            pso.Initialize();
            pso.setActiveStatus(0, true); pso.setCharacter(0, eCMChar.eCMCKaizen); pso.setInput(0, eCMInput.eCMIPlayer);
            pso.setActiveStatus(1, true); pso.setCharacter(1, eCMChar.eCMCDrake); pso.setInput(1, a_P2Input);
        }

        // Presses an attack with the stick as given; a jumping attack hops first (stick half up) and strikes rising.
        static void Attack(CharacterBase a_Attacker, string a_Player, eCharacterState a_Attack)
        {
            if (a_Attack == eCharacterState.ePSJumpAttack)
            {
                Input.SetAxis(a_Player + " Vertical", 0.5f);
                Game.Press(a_Player + " Jump");
                Input.SetAxis(a_Player + " Vertical", 0f);
                // Waits up to 10 frames for the hop to reach the Jump state; if it never does, the
                // state check at the end fails.
                for (int i = 0; i < 10 && a_Attacker.m_PlayState != eCharacterState.ePSJump; i++) Game.Frames(1);
            }
            // The stick is at -1 for the ducking attack, 1 for the up attack and 0 for all others,
            // so the jumping attack is pressed with the stick neutral.
            Input.SetAxis(a_Player + " Vertical", a_Attack == eCharacterState.ePSDuckAttack ? -1f : a_Attack == eCharacterState.ePSUpAttack ? 1f : 0f);
            Game.Press(a_Player + " Attack");
            Input.SetAxis(a_Player + " Vertical", 0f);
            // Game.Press has run exactly one frame, so the attack state must show right after it.
            Assert.Equal(a_Attack, a_Attacker.m_PlayState);
        }

        // Runs frames until the victim's health rises; returns the rise.
        static float WaitForHit(CharacterBase a_Victim, int a_iMaxFrames)
        {
            float before = a_Victim.m_fHealth;
            // Stops on any change in health, so a drop would return a negative value; if nothing
            // changes within a_iMaxFrames frames, it returns 0.
            for (int i = 0; i < a_iMaxFrames && a_Victim.m_fHealth == before; i++) Game.Frames(1);
            return a_Victim.m_fHealth - before;
        }

        // An idle AI sometimes picks a chase by itself; waits until it is idle again.
        static void WaitUntilIdle(CharacterBase a_AI)
        {
            // Waits up to 300 frames; the assert fails if the AI is still busy after that.
            for (int i = 0; i < 300 && a_AI.m_AIMode != AI.eAISubMode.eAISM_M_Idle; i++) Game.Frames(1);
            Assert.Equal(AI.eAISubMode.eAISM_M_Idle, a_AI.m_AIMode);
        }

        [Fact]
        public void FightersSpawnWithTheirHud()
        {
            Game.Start("Gameplay");
            Game.Frames(1);
            CharacterBase p1 = Game.Fighter(0), p2 = Game.Fighter(1);
            Assert.IsType<Drake>(p1);
            Assert.IsType<Kaizen>(p2);
            Assert.Contains(s_SpawnPoints, s => s.x == p1.transform.position.x);
            Assert.Contains(s_SpawnPoints, s => s.x == p2.transform.position.x);
            // Different x values mean the two fighters took different spawn points.
            Assert.NotEqual(p1.transform.position.x, p2.transform.position.x);

            // On screen, the label sits above the fighter.
            Game.Place(p1, -3f);
            Game.Place(p2, 3f);
            Game.Frames(30);
            Assert.Equal(eCharacterState.ePSIdle, p1.m_PlayState);
            GUI.Call label = GUI.Drawn.Single(c => c.text == "1P");
            // The label's x is the fighter's viewport x times the screen width, less 12, checked
            // to one decimal: viewport 0.5 on a 640-wide screen gives 308.
            Assert.Equal(Camera.main.WorldToViewportPoint(p1.transform.position).x * Screen.width - 12f, label.rect.x, 1);
            Assert.True(Game.Drawn("2P"));
            // Both health readouts are at zero, padded to seven characters with one decimal and a
            // percent sign: 0 gives four spaces, then 0.0%.
            Assert.Equal(2, Game.Texts().Count(t => t == "    0.0%"));
            Assert.Equal(2, TexturesDrawn("Character Icons Large"));
            Assert.Equal(2, TexturesDrawn("Character Icons Small"));
            // Four gauge draws for two fighters, two each.
            Assert.Equal(4, TexturesDrawn("Elemental Gauge"));
            Game.AssertNoExceptions();
        }

        [Fact]
        public void FighterWalksTurnsJumpsDucksAndGuards()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            CharacterBase p1 = Game.Fighter(0);
            Game.Place(p1, 30f);
            // These 20 frames let the placed fighter settle before any input.
            Game.Frames(20);

            Game.Hold("P1 Horizontal", 1f, 20);
            Assert.Equal(eCharacterState.ePSWalk, p1.m_PlayState);
            // Twenty frames of walking carry him more than 2 units right of 30.
            Assert.True(p1.transform.position.x > 32f);
            Game.Frames(10);
            float right = p1.transform.position.x;
            Game.Hold("P1 Horizontal", -1f, 30);
            // A negative x scale means the fighter has turned to face left.
            Assert.True(p1.transform.localScale.x < 0f);
            Assert.True(p1.transform.position.x < right - 1f);
            Game.Frames(10);

            // A jump rises and lands back on the ground.
            float ground = p1.transform.position.y;
            Game.Press("P1 Jump");
            Game.Frames(20);
            Assert.Equal(eCharacterState.ePSJump, p1.m_PlayState);
            Assert.True(p1.transform.position.y > ground + 3f);
            Game.Frames(70);
            Assert.Equal(eCharacterState.ePSIdle, p1.m_PlayState);
            // He lands back at the same ground height, to one decimal.
            Assert.Equal(ground, p1.transform.position.y, 1);

            // A second Jump while falling jumps again.
            Game.Press("P1 Jump");
            Game.Frames(40);
            // 40 frames after the first press he is falling; the second press in the air turns
            // that into an upward speed above 10 within 5 frames.
            Assert.True(p1.GetComponent<Rigidbody2D>().velocity.y < 0f);
            Game.Press("P1 Jump");
            Game.Frames(5);
            Assert.True(p1.GetComponent<Rigidbody2D>().velocity.y > 10f);
            Game.Frames(150);
            Assert.Equal(eCharacterState.ePSIdle, p1.m_PlayState);

            Game.Hold("P1 Vertical", -1f, 5);
            Assert.Equal(eCharacterState.ePSDuck, p1.m_PlayState);
            Game.Frames(5);
            Input.SetButton("P1 Guard", true);
            Game.Frames(5);
            Assert.Equal(eCharacterState.ePSGuard, p1.m_PlayState);
            Input.SetButton("P1 Guard", false);
            // Two frames after Guard is released, the fighter is idle again.
            Game.Frames(2);
            Assert.Equal(eCharacterState.ePSIdle, p1.m_PlayState);
        }

        [Fact]
        public void EachMeleeAttackHitsTheOtherInReach()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            // Drake's ducking attack may poison, whose ticks raise health: it comes last.
            eCharacterState[] attacks = { eCharacterState.ePSStandAttack, eCharacterState.ePSUpAttack, eCharacterState.ePSJumpAttack, eCharacterState.ePSDuckAttack };
            float kaizenStandHit = 0f;
            // Attacker 0 is Drake on P1 and attacker 1 is Kaizen on P2, so the button prefix is
            // the slot plus one; both are placed again for each attack.
            for (int attacker = 0; attacker < 2; attacker++)
            {
                foreach (eCharacterState attack in attacks)
                {
                    CharacterBase a = Game.Fighter(attacker), v = Game.Fighter(1 - attacker);
                    Game.Place(a, 30f);
                    Game.Place(v, 30.4f);
                    Game.Frames(40);
                    Attack(a, "P" + (attacker + 1), attack);
                    float rise = WaitForHit(v, 30);
                    Assert.True(rise > 0f, a.name + " " + attack);
                    Assert.Equal(eCharacterState.ePSInjured, v.m_PlayState);
                    Assert.True(Game.Drawn("Combo Link:   1"));
                    // The HUD shows health right-aligned in seven characters with one decimal: a
                    // health of 2.47 reads "    2.5%".
                    Assert.True(Game.Drawn(string.Format("{0,7:f1}%", v.m_fHealth)));
                    Game.Frames(5);
                    // The victim has moved more than 0.05 right of where he stood, pushed away
                    // from the attacker on his left.
                    Assert.True(v.transform.position.x > 30.45f, a.name + " " + attack + " knockback");
                    // Kept for comparison with the guarded hit below.
                    if (attacker == 1 && attack == eCharacterState.ePSStandAttack) kaizenStandHit = rise;
                    Game.Frames(40);
                }
            }

            // Drake guards Kaizen's standing attack: a sliver of the damage, no knockback.
            CharacterBase kaizen = Game.Fighter(1), drake = Game.Fighter(0);
            Game.Place(kaizen, 30f);
            Game.Place(drake, 30.4f);
            Game.Frames(40);
            // Guard is held for two frames before the attack starts.
            Input.SetButton("P1 Guard", true);
            Game.Frames(2);
            Attack(kaizen, "P2", eCharacterState.ePSStandAttack);
            float guarded = WaitForHit(drake, 30);
            Input.SetButton("P1 Guard", false);
            // Guarded, the rise is above zero but below a tenth of the unguarded standing hit, and
            // x stays at 30.4 to two decimals.
            Assert.True(guarded > 0f && guarded < kaizenStandHit / 10f);
            Assert.Equal(30.4f, drake.transform.position.x, 2);
        }

        [Fact]
        public void LandingAHitClearsTheAttackersDizzyMeter()
        {
            // Three of Drake's up attacks (dizzy power 80 each) bring Kaizen near his limit (250); Kaizen's standing
            // attack on Drake clears his meter, so a fourth up attack leaves him clear of the Dizzy ailment.
            Game.Start("Gameplay");
            Game.Frames(10);
            CharacterBase kaizen = Game.Fighter(1), drake = Game.Fighter(0);
            // Without the clearing hit, four up attacks would add 4 x 80 = 320, past the limit of
            // 250.
            CharacterBase[] attackers = { drake, drake, drake, kaizen, drake };
            foreach (CharacterBase a in attackers)
            {
                CharacterBase v = a == drake ? kaizen : drake;
                Game.Place(a, 30f);
                Game.Place(v, 30.4f);
                Game.Frames(40);
                // The button prefix comes from each fighter's m_iInputID, so Drake answers to P1
                // and Kaizen to P2, as in the other tests.
                Attack(a, "P" + a.m_iInputID, a == drake ? eCharacterState.ePSUpAttack : eCharacterState.ePSStandAttack);
                Assert.True(WaitForHit(v, 30) > 0f);
                Game.Frames(45);
            }
            // The Dizzy particles not playing shows that the ailment never began.
            Assert.False(kaizen.m_PEDizzy.GetComponent<ParticleSystem>().isPlaying);
        }

        [Fact]
        public void AlphaKeysKnockOutAndRespawn()
        {
            Game.Start("Gameplay");
            Game.Frames(20);
            KeyCode[] keys = { KeyCode.Alpha1, KeyCode.Alpha2 };
            for (int slot = 0; slot < 2; slot++)
            {
                CharacterBase fighter = Game.Fighter(slot);
                // Alpha1 knocks out slot 0 and Alpha2 slot 1; after the single frame Game.Press
                // runs, the fighter has fainted and K.O. is drawn.
                Game.Press(keys[slot]);
                Assert.Equal(eCharacterState.ePSFaint, fighter.m_PlayState);
                Assert.True(Game.Drawn("K.O."));
                // Runs up to 30 frames, until the slot holds a different fighter object.
                for (int i = 0; i < 30 && Game.Fighter(slot) == fighter; i++) Game.Frames(1);

                CharacterBase respawned = Game.Fighter(slot);
                Assert.NotSame(fighter, respawned);
                // The respawned fighter stands exactly on one of the spawn points.
                Assert.Contains(s_SpawnPoints, s => s == (Vector2)respawned.transform.position);
                DeathExplosion explosion = Game.Find<DeathExplosion>();
                // A death explosion with eight children is live when the respawn appears.
                Assert.Equal(8, explosion.transform.childCount);
                Game.Frames(1);
                // A destroyed Unity object tests false, so this passes once the old fighter is
                // destroyed one frame later.
                Assert.False(fighter);
                // The new fighter starts at 0 health.
                Assert.Equal(0f, respawned.m_fHealth);
                Game.Frames(30);
                // The explosion and the K.O. text are gone 31 frames after the respawn.
                Assert.False(explosion);
                Assert.False(Game.Drawn("K.O."));
            }
        }

        [Fact]
        public void AISlotChasesAndAttacksAndTheKeysSwitchIt()
        {
            Game.Start("Gameplay");
            SelectKaizenAndDrake(eCMInput.eCMIAI);
            Game.Frames(10);
            CharacterBase p1 = Game.Fighter(0), ai = Game.Fighter(1);
            Assert.True(Game.Drawn("1P"));
            Assert.True(Game.Drawn("AI2"));
            Game.Place(p1, 25f);
            Game.Place(ai, 30f);
            Game.Frames(20);
            WaitUntilIdle(ai);
            // Alpha7 switches an idle AI to chasing within the one frame that Press runs.
            Game.Press(KeyCode.Alpha7);
            Assert.Equal(AI.eAISubMode.eAISM_A_ChaseTarget, ai.m_AIMode);
            Assert.True(WaitForHit(p1, 300) > 0f);
            // The AI at 30 has turned left, toward P1 at 25.
            Assert.True(ai.transform.localScale.x < 0f);

            WaitUntilIdle(ai);
            Game.Press(KeyCode.Alpha8);
            Assert.Equal(AI.eAISubMode.eAISM_IR_ResourceGather, ai.m_AIMode);
            Game.Frames(1);
            Assert.True(Game.Logged("Item going idle"));
            Assert.Equal(AI.eAISubMode.eAISM_M_Idle, ai.m_AIMode);
        }

        [Fact]
        public void LoneAIFindsNoOneToChaseAndStaysIdle()
        {
            // Drake, the A.I. in slot 2, fights alone: neither its own idle choice nor Alpha7 finds a target.
            Game.Start("Gameplay");
            SelectKaizenAndDrake(eCMInput.eCMIAI);
            // Slot 0 is turned off before any frame runs, so only the AI fighter is made, and it
            // keeps index 1.
            Game.Find<PlayerSlotObject>().setActiveStatus(0, false);
            Game.Frames(60);
            Game.Press(KeyCode.Alpha7);
            Game.Frames(1);
            Assert.Equal(AI.eAISubMode.eAISM_M_Idle, Game.Fighter(1).m_AIMode);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void CameraFollowsTheAverageWithinLimitsAndTheBackgroundFollows()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            Game.Place(Game.Fighter(0), 10f);
            Game.Place(Game.Fighter(1), 14f);
            // The fighters' midpoint is 12; after 120 frames the camera's x lies between 9 and 12
            // and its y between 8.75 and 9.
            Game.Frames(120);
            Vector3 camera = Camera.main.transform.position;
            Assert.InRange(camera.x, 9f, 12f);
            Assert.InRange(camera.y, 8.75f, 9f);
            Transform background = Game.Find<GameplayCamera>().m_pFBackground.transform;
            // The background is checked against the camera's x and y to one decimal.
            Assert.Equal(camera.x, background.position.x, 1);
            Assert.Equal(camera.y, background.position.y, 1);

            Game.Place(Game.Fighter(0), 38f);
            Game.Place(Game.Fighter(1), 40f);
            Game.Frames(400);
            // Fighters at 38 and 40 average 39, yet the camera stops between 31.5 and 32.
            Assert.InRange(Camera.main.transform.position.x, 31.5f, 32f);
        }

        [Fact]
        public void CameraLeavesAIOutWhenToldTo()
        {
            Game.Start("Gameplay");
            SelectKaizenAndDrake(eCMInput.eCMIAI);
            // Set before the first frame, so the camera leaves out the AI from the start.
            Game.Find<GameplayManager>().m_bCameraFollowAI = false;
            Game.Frames(10);
            Game.Place(Game.Fighter(0), 20f);
            Game.Place(Game.Fighter(1), -20f);
            Game.Frames(180);
            // The player at 20 and the AI at -20 average 0, so a camera past 15 has left the AI
            // out.
            Assert.True(Camera.main.transform.position.x > 15f);
        }

        [Fact]
        public void DamageFollowsThePowersAndKnockbackGrowsWithHealth()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            CharacterBase kaizen = Game.Fighter(1), drake = Game.Fighter(0);
            float[] pushed = new float[2];
            for (int i = 0; i < 2; i++)
            {
                Game.Place(kaizen, 30f);
                Game.Place(drake, 30.4f);
                // The first round runs at health 0 and the second at 200, set after placing and
                // before the 40 frames.
                drake.m_fHealth = i * 200f;
                Game.Frames(40);
                Attack(kaizen, "P2", eCharacterState.ePSStandAttack);
                float rise = WaitForHit(drake, 30);
                // Power 5 by Kaizen's attack 42 over Drake's defence 85, within its 1/16 random range.
                Assert.InRange(rise, 5f * 42f / 85f * (1f - 1f / 32f), 5f * 42f / 85f * (1f + 1f / 32f));
                Game.Frames(30);
                // The push is measured 30 frames after the hit, from where Drake stood.
                pushed[i] = drake.transform.position.x - 30.4f;
            }
            // At 200 health the push is more than twice the push at 0.
            Assert.True(pushed[1] > 2f * pushed[0]);
        }

        [Fact]
        public void GuardWithoutElementalGaugeTakesTheFullHit()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            CharacterBase kaizen = Game.Fighter(1), drake = Game.Fighter(0);
            Game.Place(kaizen, 30f);
            Game.Place(drake, 30.4f);
            Game.Frames(20);
            Input.SetButton("P1 Guard", true);
            Game.Frames(2);
            Attack(kaizen, "P2", eCharacterState.ePSStandAttack);
            float rise = WaitForHit(drake, 30);
            Input.SetButton("P1 Guard", false);
            // Above 90% of the unguarded 2.47, that is above about 2.22, and Drake is still put in
            // Injured.
            Assert.True(rise > 5f * 42f / 85f * 0.9f);
            Assert.Equal(eCharacterState.ePSInjured, drake.m_PlayState);
        }
    }
}
