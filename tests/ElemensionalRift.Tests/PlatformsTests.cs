using System.Linq;
using BelneTra;
using BreakPlatformManager;
using ERCharManager;
using PlatformManager;
using Platforms.Breakable;
using Platforms.Moving;
using Platforms.Weight;
using UnityEngine;
using Xunit;

namespace ElemensionalRift.Tests
{
    public class PlatformsTests
    {
        // Runs frames until the fighter falls, then until it lands.
        static void WaitForFall(CharacterBase a_Fighter)
        {
            // Capped at 10 frames, so a fighter that never leaves the ground fails the assert
            // instead of hanging the test.
            for (int i = 0; i < 10 && a_Fighter.m_PlayState != eCharacterState.ePSJump; i++) Game.Frames(1);
            Assert.Equal(eCharacterState.ePSJump, a_Fighter.m_PlayState);
        }
        static void WaitForLanding(CharacterBase a_Fighter)
        {
            WaitForFall(a_Fighter);
            // Up to 90 frames, a second and a half at 60 a second, for the fall to end in a
            // landing.
            for (int i = 0; i < 90 && a_Fighter.m_PlayState != eCharacterState.ePSLanding; i++) Game.Frames(1);
            Assert.Equal(eCharacterState.ePSLanding, a_Fighter.m_PlayState);
        }

        /// <summary>
        /// Counts every live splinter, so tests compare before and after rather than expect zero.
        /// </summary>
        static int Splinters() { return Engine.Live<SplinterFragment>().Count(); }

        // Drake drops in from the left of the breakable platform with the stick held right and lands on it at speed.
        static void BreakWithDrake()
        {
            PlatformBreakable platform = Game.Find<PlatformBreakable>();
            Game.Place(Game.Fighter(0), -23f, 8f);
            Input.SetAxis("P1 Horizontal", 1f);
            // A destroyed Unity object tests false, so this stops on the frame the platform
            // breaks, with 60 frames at most.
            for (int i = 0; i < 60 && platform; i++) Game.Frames(1);
            Assert.False(platform);
        }

        [Fact]
        public void HardLandingBreaksThePlatformAndTheManagerSlidesANewOneIn()
        {
            Game.Start("Gameplay");
            BreakablePlatformManager manager = Game.Find<BreakablePlatformManager>();
            // Equal bounds make the respawn wait exactly one second, which the absolute frame
            // counts below rely on.
            manager.m_fMinRespawnWaitInSec = manager.m_fMaxRespawnWaitInSec = 1f;
            Game.Frames(10);
            PlatformBreakable platform = Game.Find<PlatformBreakable>();
            Assert.Equal(manager.transform.position, platform.transform.position);
            // Taken now because the platform is destroyed when it breaks.
            GameObject[] fragments = platform.m_FragmentPieces;

            BreakWithDrake();
            // Later waits are measured from this frame, so time spent in the waits before them
            // does not shift them.
            int broken = Time.frameCount;
            // The fragments come loose from the platform, so they outlive its destruction.
            Assert.All(fragments, f => Assert.Null(f.transform.parent));

            // Drake, still pushing right, falls with the fragments and lands on them: they throw splinters.
            Game.Frames(30);
            Input.SetAxis("P1 Horizontal", 0f);
            Assert.All(fragments, f => Assert.True(f.transform.position.y < manager.transform.position.y - 1f));
            Assert.True(Splinters() > 0);

            // After its second's wait the manager sends a new platform, which slides down into place.
            Game.Frames(broken + 90 - Time.frameCount);
            PlatformBreakable next = Game.Find<PlatformBreakable>();
            // Still sliding, somewhere between half a unit and six units above its resting place.
            Assert.InRange(next.transform.position.y, manager.transform.position.y + 0.5f, manager.transform.position.y + 6f);
            Assert.Equal(manager.transform.position.x, next.transform.position.x);

            // 165 frames after the break the fragments have faded to black; 20 more and they are
            // gone.
            Game.Frames(broken + 165 - Time.frameCount);
            Assert.All(fragments, f => Assert.Equal(Color.black, f.GetComponent<SpriteRenderer>().color));
            Game.Frames(20);
            Assert.All(fragments, f => Assert.False(f));
            Assert.Equal(manager.transform.position, next.transform.position);
            // The new platform has its three children, unlike the old one whose fragments came
            // loose.
            Assert.Equal(3, next.transform.childCount);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void MovingPlatformTravelsItsCycleAndCarriesAFighter()
        {
            Game.Start("Gameplay");
            PlatformMoving platform = Game.Find<PlatformMoving>();
            // Read before any frame runs, so this is the start of the cycle.
            Vector2 start = platform.transform.position;
            Game.Frames(10);
            CharacterBase drake = Game.Fighter(0);
            Game.Place(drake, start.x, 5.5f);
            Game.Frames(10);
            // The rider's offset on the platform, added to every expected position below.
            float onTop = drake.transform.position.x - platform.transform.position.x;

            // Half its six-second cycle out to the end, half back; Drake rides along.
            Game.Frames(181 - Time.frameCount);
            Assert.Equal(platform.m_EndPos.x, platform.transform.position.x, 3);
            // The rider is checked to one decimal and the platform to three, to allow for physics
            // settling.
            Assert.Equal(platform.m_EndPos.x + onTop, drake.transform.position.x, 1);
            Game.Frames(271 - Time.frameCount);
            // Three quarters through, it is on its way back and at least a unit from either end.
            Assert.InRange(platform.transform.position.x, start.x + 1f, platform.m_EndPos.x - 1f);
            Game.Frames(361 - Time.frameCount);
            Assert.Equal(start.x, platform.transform.position.x, 3);
            Assert.Equal(start.x + onTop, drake.transform.position.x, 1);
            Assert.Equal(eCharacterState.ePSIdle, drake.m_PlayState);
        }

        [Fact]
        public void WeightCloudFadesAndDissolvesUnderBothFightersAndTheManagerSpawnsAnother()
        {
            Game.Start("Gameplay");
            Kaizen_Weight_Cloud_Manager manager = Game.Find<Kaizen_Weight_Cloud_Manager>();
            // A fixed one-second respawn, the 60 frames waited below.
            manager.m_fMinRespawnWaitSec = manager.m_fMaxRespawnWaitSec = 1f;
            Game.Frames(10);
            PlatformWeight cloud = Game.Find<PlatformWeight>();
            Vector3 at = cloud.transform.position;
            Game.Place(Game.Fighter(0), at.x - 0.5f, 5.5f);
            Game.Place(Game.Fighter(1), at.x + 0.5f, 5.5f);

            // Two fighters of mass 50 against a recovery of 10 a second: 1.5 a frame. Three quarters of 500 after 250
            // frames, all of it after 334.
            Game.Frames(240);
            Assert.Equal(Color.white, cloud.GetComponent<SpriteRenderer>().color);
            Assert.False(cloud.GetComponent<ParticleSystem>().isPlaying);
            // At 260 frames the load is 390, past 375.
            Game.Frames(20);
            Assert.Equal(0.5f, cloud.GetComponent<SpriteRenderer>().color.a);
            Assert.True(cloud.GetComponent<ParticleSystem>().isPlaying);
            Assert.Equal("Weight Cloud Dissolve", cloud.GetComponent<AudioSource>().clip.name);
            // 330 frames give 495, still short of 500.
            Game.Frames(70);
            Assert.True(cloud);
            Game.Frames(10);
            Assert.False(cloud);
            // With the cloud gone the fighters fall below where it stood.
            Game.Frames(10);
            Assert.True(Game.Fighter(0).transform.position.y < at.y);

            // A second later the manager puts up a new, solid cloud.
            Game.Frames(60);
            PlatformWeight next = Game.Find<PlatformWeight>();
            Assert.Equal(at, next.transform.position);
            Assert.Equal(Color.white, next.GetComponent<SpriteRenderer>().color);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void StepsAndLandingsPlayTheClipsUnderfoot()
        {
            Game.Start("Gameplay");
            Game.Frames(60);
            CharacterBase drake = Game.Fighter(0), kaizen = Game.Fighter(1);

            // On the Landscape, landing and walking both play its step.
            AudioSource ground = GameObject.Find("Honden Ground").GetComponent<AudioSource>();
            Game.Place(drake, 30f, 4f);
            WaitForLanding(drake);
            Assert.True(ground.isPlaying);
            Assert.Equal("Honden Step", ground.clip.name);
            Game.Frames(20);
            Assert.False(ground.isPlaying);
            Game.Hold("P1 Horizontal", 1f, 10);
            Assert.True(ground.isPlaying);

            // A soft landing on the breakable platform plays its step and leaves it whole; so does walking on it.
            PlatformBreakable breakable = Game.Find<PlatformBreakable>();
            AudioSource platform = breakable.GetComponent<AudioSource>();
            // A low drop from 6.5 with the stick at rest lands softly; the break in BreakWithDrake
            // came from higher and at speed.
            Game.Place(drake, breakable.transform.position.x - 0.5f, 6.5f);
            WaitForLanding(drake);
            Assert.True(platform.isPlaying);
            Assert.Equal("Breakable Platform Step", platform.clip.name);
            Game.Frames(20);
            Assert.False(platform.isPlaying);
            Game.Hold("P1 Horizontal", 1f, 10);
            Assert.True(platform.isPlaying);
            Assert.True(breakable);

            // Landing on the weight cloud plays its landing clip.
            AudioSource cloud = Game.Find<PlatformWeight>().GetComponent<AudioSource>();
            Game.Place(kaizen, cloud.transform.position.x, 6.5f);
            WaitForLanding(kaizen);
            Assert.True(cloud.isPlaying);
            Assert.Equal("Weight Cloud Landing", cloud.clip.name);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void AFragmentThrowsMoreSplintersTheHarderAFighterLandsOnIt()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            PlatformBreakable platform = Game.Find<PlatformBreakable>();
            // Taken before the break, while the platform still holds the fragments.
            GameObject fragment = platform.m_FragmentPieces[2];
            BreakWithDrake();
            Input.SetAxis("P1 Horizontal", 0f);
            // 40 frames for the fragments to come to rest.
            Game.Frames(40);
            // Drake is moved away so only Kaizen lands on the fragment.
            Game.Place(Game.Fighter(0), -30f, 2.5f);

            // Kaizen drops onto the resting fragment moving sideways: mass 50 times his speed is the impact. Under 100
            // nothing happens, from 100 one splinter, from 150 one for each 150 begun.
            AudioSource sound = fragment.GetComponent<AudioSource>();
            CharacterBase kaizen = Game.Fighter(1);
            // Impacts of 75, 125 and 350: under 100, from 100, and three 150s begun.
            float[] speeds = { 1.5f, 2.5f, 7f };
            int[] thrown = { 0, 1, 3 };
            for (int i = 0; i < speeds.Length; i++)
            {
                // Stopped first, so isPlaying reflects only this landing.
                sound.Stop();
                int before = Splinters();
                // Starts left of the fragment by a quarter second's travel at this speed, so he
                // comes down on it.
                Game.Place(kaizen, fragment.transform.position.x - speeds[i] * 0.25f, 4.5f);
                WaitForFall(kaizen);
                kaizen.GetComponent<Rigidbody2D>().velocity = new Vector2(speeds[i], 0f);
                WaitForLanding(kaizen);
                Assert.Equal(thrown[i], Splinters() - before);
                Assert.Equal(thrown[i] > 0, sound.isPlaying);
            }
            // A fragment at rest does not make the fighter flinch.
            Assert.NotEqual(eCharacterState.ePSInjured, kaizen.m_PlayState);
            Game.AssertNoExceptions();
        }

        [Fact]
        public void WeightCloudRecoversWhenLeftAndOneWithoutAManagerSaysSo()
        {
            Game.Start("Gameplay");
            Game.Frames(10);
            GameObject prefab = Game.Find<Kaizen_Weight_Cloud_Manager>().pF_CloudPrefabs[0];
            // Spawned straight from the prefab, so no manager knows this cloud.
            PlatformWeight cloud = ((GameObject)Object.Instantiate(prefab, new Vector3(30f, 4.75f, 0f), Quaternion.identity)).GetComponent<PlatformWeight>();
            // A limit of 50 lets one fighter dissolve it.
            cloud.m_fWeightValueLimit = 50f;
            SpriteRenderer sprite = cloud.GetComponent<SpriteRenderer>();
            CharacterBase drake = Game.Fighter(0);

            // Alone, Drake adds 50/60 a frame less the recovery of 10/60: past three quarters after 57 frames.
            Game.Place(drake, 30f, 5.5f);
            // 70 frames is past the 57 of three quarters and short of the full 50 at 75.
            Game.Frames(70);
            Assert.Equal(0.5f, sprite.color.a);
            // Off it, the cloud recovers and turns solid again.
            Game.Place(drake, 20f, 2.5f);
            Game.Frames(80);
            Assert.Equal(Color.white, sprite.color);

            Game.Place(drake, 30f, 5.5f);
            for (int i = 0; i < 90 && cloud; i++) Game.Frames(1);
            Assert.False(cloud);
            Assert.True(Game.Logged("This platform has lost connection with the platform manager."));
            // The scene's own cloud is still there; only the unmanaged one went.
            Assert.True(Game.Find<PlatformWeight>());
        }
    }
}
