using System.Linq;
using BelneTra;
using ERCharManager;
using ItemManagement;
using Items;
using Items.ZiequeZapper;
using PlayerSlot;
using UnityEngine;
using Xunit;

namespace ElemensionalRift.Tests
{
    public class ItemsTests
    {
        // The manager's prefabs, in the order GameplayScene.Items gives them.
        const int c_iMysticMask = 0;
        const int c_iZiequeZapper = 1;
        // The ground's top and the top of the long Haiden roof piece (x -8 to 9).
        const float c_fGroundTop = 2f;
        const float c_fRoofTop = 11f;

        // Drops an item as the manager does, but here and now: its ItemPrep, then the item, which lands and waits.
        static ItemBase Drop(int a_iItem, float a_fX, float a_fTop = c_fGroundTop)
        {
            ItemManager manager = Game.Find<ItemManager>();
            // The prep starts one unit above the given top.
            GameObject prep = (GameObject)Object.Instantiate(manager.m_ItemArray[a_iItem], new Vector3(a_fX, a_fTop + 1f, 0f), Quaternion.identity);
            prep.GetComponent<ItemPrep>().ReceiveItemManager(manager.gameObject);
            // The item joins the manager's list 121 frames after the prep, so after 122 frames it
            // is there.
            Game.Frames(122);
            // The newest item is the last in the list.
            ItemBase item = manager.GetItemList().Last().GetComponent<ItemBase>();
            // Up to 60 more frames for it to land.
            for (int i = 0; i < 60 && !item.IsReadyToPickUp(); i++) Game.Frames(1);
            Assert.True(item.IsReadyToPickUp());
            return item;
        }

        static int FramesUntil(System.Func<bool> a_Condition, int a_iMaxFrames)
        {
            int frames = 0;
            // Returns the frames waited; a timeout fails the test.
            while (frames < a_iMaxFrames && !a_Condition()) { Game.Frames(1); frames++; }
            Assert.True(a_Condition());
            return frames;
        }

        static bool Playing(GameObject a_Particles) { return a_Particles.GetComponent<ParticleSystem>().isPlaying; }

        [Fact]
        public void ItemsDropAtTheManagersTimesAndExpireWhenLeftAlone()
        {
            Game.Start("Gameplay");
            ItemManager manager = Game.Find<ItemManager>();

            // The first drop comes 900 to 1350 frames in: its three fragments close in from around it.
            FramesUntil(() => Game.Find<ItemPrep>() != null, 1400);
            int first = Time.frameCount;
            Assert.InRange(first, 901, 1350);
            ItemPrep prep = Game.Find<ItemPrep>();
            Game.Frames(1);
            // Fragment 3 starts 100 from the centre and reaches it within 91 frames.
            Assert.Equal(100f, prep.m_TFragment3.localPosition.magnitude, 1);
            Game.Frames(90);
            Assert.Equal(Vector3.zero, prep.m_TFragment3.localPosition);

            // Then it becomes its item, which falls onto the stage and waits there.
            FramesUntil(() => manager.GetItemList().Count == 1, 40);
            // The item appears 121 frames after its prep.
            Assert.Equal(first + 121, Time.frameCount);
            Game.Frames(1);
            // The prep is destroyed one frame later.
            Assert.False(prep);
            ItemBase item = manager.GetItemList()[0].GetComponent<ItemBase>();
            FramesUntil(item.IsReadyToPickUp, 120);
            // Landed means the item's ground check touches the ground layer within 0.125.
            Assert.NotNull(Physics2D.OverlapCircle(item.m_TItemGroundCheck.position, 0.125f, Scenes.GameplayScene.c_iGroundMask));

            // The next drop comes 450 to 900 frames after the first.
            FramesUntil(() => Game.Find<ItemPrep>() != null, 900);
            Assert.InRange(Time.frameCount - first, 450, 899);

            // Left alone, the item breaks up 600 frames after it came and leaves the manager's list.
            FramesUntil(() => !item, 800);
            // Counted from first + 122, the first frame the item surely exists, with 25 frames of
            // slack.
            Assert.InRange(Time.frameCount - (first + 122), 600, 625);
            Assert.DoesNotContain(item.gameObject, manager.GetItemList());
            Game.AssertNoExceptions();
        }

        [Fact]
        public void FighterPicksUpAnItemThrowsItIntoTheOtherAndGuardDropsIt()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            CharacterBase p1 = Game.Fighter(0), p2 = Game.Fighter(1);
            Game.Place(p1, 26f);
            Game.Place(p2, 38f);
            // Both fighters stand away from x 30 while the zapper drops there.
            ItemBase zapper = Drop(c_iZiequeZapper, 30f);

            // Attack over it picks it up instead of attacking.
            Game.Place(p1, 30f);
            Game.Frames(10);
            // Over an item, Attack picks it up and he stays idle.
            Game.Press("P1 Attack");
            Assert.Equal(p1.m_THeldItemPosition, zapper.transform.parent);
            Assert.Equal(eCharacterState.ePSIdle, p1.m_PlayState);

            // Guard drops it ahead of him, where it lands again.
            Input.SetButton("P1 Guard", true);
            Game.Frames(1);
            Input.SetButton("P1 Guard", false);
            Assert.Null(zapper.transform.parent);
            FramesUntil(zapper.IsReadyToPickUp, 120);
            // Dropped ahead of him: he faces right, so it lands past 30.5.
            Assert.True(zapper.transform.position.x > 30.5f);
            // Dropping the item hurts no one.
            Assert.Equal(0f, p1.m_fHealth);

            // Picked up again, Attack throws it into Kaizen, who is hurt.
            Game.Place(p1, zapper.transform.position.x);
            // Kaizen stands 2.5 ahead, in the throw's path.
            Game.Place(p2, zapper.transform.position.x + 2.5f);
            Game.Frames(10);
            Game.Press("P1 Attack");
            Assert.Equal(p1.m_THeldItemPosition, zapper.transform.parent);
            Game.Press("P1 Attack");
            Assert.Null(zapper.transform.parent);
            FramesUntil(() => p2.m_fHealth > 0f, 60);
            Assert.Equal(eCharacterState.ePSInjured, p2.m_PlayState);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void ItemThrownPastTheSpeedCapHitsWithTheCappedPower()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            CharacterBase p1 = Game.Fighter(0), p2 = Game.Fighter(1);
            Game.Place(p1, 20f);
            Game.Place(p2, 45f);
            ItemBase zapper = Drop(c_iZiequeZapper, 22f);
            // As light as the mask (1), it leaves Drake's throw on the run at about 64, past the cap of 33.3.
            zapper.GetComponent<Rigidbody2D>().mass = 1f;
            Game.Place(p1, zapper.transform.position.x);
            Game.Frames(10);
            Game.Press("P1 Attack");
            // Running right for 40 frames before the throw.
            Input.SetAxis("P1 Horizontal", 1f);
            Game.Frames(40);
            // Kaizen is moved 4 ahead just before the throw, so the zapper reaches him within 10
            // frames.
            Game.Place(p2, p1.transform.position.x + 4f);
            Game.Press("P1 Attack");
            Input.SetAxis("P1 Horizontal", 0f);
            FramesUntil(() => p2.m_fHealth > 0f, 10);
            // Above 33.3 squared (1111.1), so the speed really passed the cap.
            Assert.True(zapper.GetComponent<Rigidbody2D>().velocity.sqrMagnitude > 1111.2f);

            // Power: mass x 3.75 x (speed / 20 + 0.25), the speed capped at 33.3; against Kaizen's defence (65) at 100.
            float damage = 3.75f * (Mathf.Sqrt(1111.1111f) / 20f + 0.25f) * 100f / 65f;
            // The random range allows 1/64 either side.
            Assert.InRange(p2.m_fHealth, damage * (1f - 1f / 64f), damage * (1f + 1f / 64f));
            Assert.True(Game.Logged("Item throw speed exceeded cap with an accel of "));
            Game.AssertNoExceptions();
        }

        // Drake picks up a mask and throws it at Kaizen; returns it once it sticks on Kaizen's head.
        static ItemBase ThrowMask(out CharacterBase a_Victim)
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            CharacterBase p1 = Game.Fighter(0), p2 = a_Victim = Game.Fighter(1);
            Game.Place(p1, 26f);
            // Kaizen stands 2 ahead of the drop point.
            Game.Place(p2, 32f);
            ItemBase mask = Drop(c_iMysticMask, 30f);
            Game.Place(p1, 30f);
            Game.Frames(10);
            Game.Press("P1 Attack");
            // The first press picks the mask up, the second throws it.
            Game.Press("P1 Attack");
            FramesUntil(() => mask.transform.parent == p2.m_THeadEquipPosition, 60);
            return mask;
        }

        [Fact]
        public void ThrownMysticMaskSticksToTheVictimsHeadAndMystifiesHimUntilItBreaks()
        {
            CharacterBase p2;
            ItemBase mask = ThrowMask(out p2);

            // It sticks on Kaizen's head and mystifies him; the ailment shows in his HUD.
            Assert.Equal(p2.m_THeadEquipPosition.position, mask.transform.position);
            Assert.True(Playing(p2.m_PEMystify));
            // The HUD shows the ailment one frame after the mask sticks.
            Game.Frames(1);
            Assert.Contains(GUI.Drawn, c => c.texture != null && c.texture.name == "Ailments");

            // Worn past the ailment's own 300 frames, it keeps him mystified; at 900 it breaks and is gone.
            Game.Frames(450);
            Assert.Equal(p2.m_THeadEquipPosition, mask.transform.parent);
            Assert.True(Playing(p2.m_PEMystify));
            int worn = 452 + FramesUntil(() => !mask, 500);
            // Breaks 900 frames after sticking, with 15 frames of slack.
            Assert.InRange(worn, 900, 915);
            Assert.DoesNotContain(mask.gameObject, Game.Find<ItemManager>().GetItemList());
            // The ailment ends within 300 frames after the mask is gone.
            FramesUntil(() => !Playing(p2.m_PEMystify), 300);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void KnockOutOfAMaskedFighterUnequipsTheMaskWhichBreaksAndLeavesTheList()
        {
            CharacterBase p2;
            ItemBase mask = ThrowMask(out p2);
            // Alpha2 knocks out slot 1, Kaizen.
            Game.Press(KeyCode.Alpha2);
            Assert.Null(mask.transform.parent);
            FramesUntil(() => !mask, 60);
            // No destroyed object may stay in the list.
            Assert.DoesNotContain(Game.Find<ItemManager>().GetItemList(), g => !g);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void ThrownZiequeZapperRaisesTowersWhoseSparksParalyseAndBreaksDownAtItsEnd()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            CharacterBase p1 = Game.Fighter(0), p2 = Game.Fighter(1);
            // On the long roof piece, whose ends bound the towers.
            Game.Place(p1, -6f, c_fRoofTop + 0.375f);
            Game.Place(p2, 6f, c_fRoofTop + 0.375f);
            ItemZiequeZapper zapper = (ItemZiequeZapper)Drop(c_iZiequeZapper, -4f, c_fRoofTop);
            Game.Place(p1, -4f, c_fRoofTop + 0.375f);
            Game.Frames(10);
            Game.Press("P1 Attack");
            Game.Press("P1 Attack");

            // It lands, digs in and hides; its towers come up at the roof's ends.
            ItemZiequeZapper_Tower left = zapper.m_gOLeftTower.GetComponent<ItemZiequeZapper_Tower>();
            ItemZiequeZapper_Tower right = zapper.m_gORightTower.GetComponent<ItemZiequeZapper_Tower>();
            // They show 40 frames after it lands.
            FramesUntil(() => right.GetComponent<SpriteRenderer>().enabled, 150);
            // The towers show 40 frames after the landing, so this is the landing frame.
            int planted = Time.frameCount - 40;
            Assert.False(zapper.GetComponent<SpriteRenderer>().enabled);
            Assert.True(left.GetComponent<BoxCollider2D>().enabled);
            // The towers stand at the roof piece's ends, -8 and 9.
            Assert.InRange(left.transform.position.x, -8f, -7f);
            Assert.InRange(right.transform.position.x, 8f, 9f);
            Game.Frames(30);
            Assert.True(right.transform.position.y > c_fRoofTop);

            // The right tower charges and fires at the left one, which fires back.
            FramesUntil(() => Game.Find<ItemZiequeZapper_Spark>() != null, 60);
            Assert.Equal(right.transform, Game.Find<ItemZiequeZapper_Spark>().transform.parent);
            FramesUntil(() => Game.Find<ItemZiequeZapper_Spark>() != null && Game.Find<ItemZiequeZapper_Spark>().transform.parent == left.transform, 120);

            // The sparks cross both fighters, hurting them, and sooner or later paralyse one.
            FramesUntil(() => Playing(p1.m_PEParalyze) || Playing(p2.m_PEParalyze), 600);
            // Both fighters stand between the towers, so the sparks hurt both.
            Assert.True(p1.m_fHealth > 0f && p2.m_fHealth > 0f);

            // Its 1200 frames planted over, it breaks down and is gone with its towers.
            FramesUntil(() => !zapper, 1300);
            // 1200 frames planted, with slack both ways.
            Assert.InRange(Time.frameCount - planted, 1080, 1225);
            // The towers are destroyed along with the zapper.
            Assert.False(left);
            Assert.DoesNotContain(zapper.gameObject, Game.Find<ItemManager>().GetItemList());
            Game.AssertNoExceptions();
        }

        [Fact]
        public void AISlotGoesForAnItemOnAlpha8AndPicksItUp()
        {
            Game.Start("Gameplay");
            // Set up as SelectKaizenAndDrake does, after the scene has loaded and before its first
            // frame.
            PlayerSlotObject slots = new GameObject("Player Slot Object").AddComponent<PlayerSlotObject>();
            slots.Initialize();
            slots.setActiveStatus(0, true); slots.setCharacter(0, eCMChar.eCMCKaizen); slots.setInput(0, eCMInput.eCMIPlayer);
            slots.setActiveStatus(1, true); slots.setCharacter(1, eCMChar.eCMCDrake); slots.setInput(1, eCMInput.eCMIAI);
            Game.Frames(10);
            CharacterBase ai = Game.Fighter(1);
            // The player is far away, so the AI has nothing to fight near the item.
            Game.Place(Game.Fighter(0), -20f);
            Game.Place(ai, 25f);
            ItemBase mask = Drop(c_iMysticMask, 30f);
            // Back where it was, should it have gone for the fight or the item meanwhile.
            Game.Place(ai, 25f);

            // Alpha8 sends an idle AI for the most valuable item, which it walks to and picks up.
            FramesUntil(() => ai.m_AIMode == AI.eAISubMode.eAISM_M_Idle, 300);
            Game.Press(KeyCode.Alpha8);
            Assert.Equal(AI.eAISubMode.eAISM_IR_ResourceGather, ai.m_AIMode);
            // The mask is the item chosen.
            Assert.True(Game.Logged("Returned Item is Mystic Mask(Clone)"));
            FramesUntil(() => mask.transform.parent == ai.m_THeldItemPosition, 120);
            Assert.True(Game.Logged("Item picked up?"));
            // It goes idle again once it holds the mask.
            Assert.Equal(AI.eAISubMode.eAISM_M_Idle, ai.m_AIMode);
        }

        [Fact]
        public void ManagerDraftsByRatingAndReportsMismatchedArrays()
        {
            // Rated zero, the zapper that seed 1 brings first never comes: the mask does.
            Game.Start("Gameplay");
            // Ratings line up with m_ItemArray by index and are set before the first drop.
            Game.Find<ItemManager>().m_ItemStageAppearanceRating = new float[] { 1f, 0f };
            FramesUntil(() => Game.Find<ItemPrep>() != null, 1400);
            Assert.Equal("Mystic Mask Prep(Clone)", Game.Find<ItemPrep>().name);

            // Ratings that do not match the items are reported, and the first item comes.
            Game.Start("Gameplay");
            // One rating for two items: the lengths do not match.
            Game.Find<ItemManager>().m_ItemStageAppearanceRating = new float[] { 0f };
            FramesUntil(() => Game.Find<ItemPrep>() != null, 1400);
            Assert.True(Game.Logged("Item appearance array length issues.  Time to fix that balance."));
            // With mismatched ratings, index 0, the mask, comes.
            Assert.Equal("Mystic Mask Prep(Clone)", Game.Find<ItemPrep>().name);
        }

        [Fact]
        public void AttackStrikesOverAnItemStillComingAndAMaskThatMeetsNoOneBreaksOnTheGround()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            CharacterBase p1 = Game.Fighter(0);
            Game.Place(Game.Fighter(1), -20f);
            Game.Place(p1, 32.5f);
            ItemManager manager = Game.Find<ItemManager>();
            // Placed as Drop places a prep: 1 above the ground's top at 2.
            GameObject prep = (GameObject)Object.Instantiate(manager.m_ItemArray[c_iMysticMask], new Vector3(32.5f, 3f, 0f), Quaternion.identity);
            prep.GetComponent<ItemPrep>().ReceiveItemManager(manager.gameObject);

            // While its fragments gather there is nothing to pick up: Attack strikes (and the strike carries him clear).
            Game.Frames(20);
            Game.Press("P1 Attack");
            // With only a prep there, Attack strikes instead of picking up.
            Assert.Equal(eCharacterState.ePSStandAttack, p1.m_PlayState);

            // Landed, it is picked up; thrown with no one ahead, it breaks where it comes down, and the thrower is unhurt.
            FramesUntil(() => manager.GetItemList().Count == 1 && manager.GetItemList()[0].GetComponent<ItemBase>().IsReadyToPickUp(), 200);
            ItemBase mask = manager.GetItemList()[0].GetComponent<ItemBase>();
            // Back over the item, since the strike moved him.
            Game.Place(p1, 32.5f);
            Game.Frames(10);
            Game.Press("P1 Attack");
            Assert.Equal(p1.m_THeldItemPosition, mask.transform.parent);
            Game.Press("P1 Attack");
            FramesUntil(() => !mask, 120);
            // The broken mask leaves the list empty.
            Assert.Empty(manager.GetItemList());
            // The thrower is unhurt by his own throw.
            Assert.Equal(0f, p1.m_fHealth);
        }
    }
}
