using Items;
using Items.ZiequeZapper;
using ItemManagement;
using UnityEngine;

namespace Scenes
{
    // The items ItemManager drops on Kaizen's Honden: the Mystic Mask and the Zieque Zapper, each drawn in by an ItemPrep.
    public static partial class GameplayScene
    {
        // Where ItemManager looks for ground to drop on: over the ground and the roof pieces, between the spawn points.
        static readonly Vector2 s_v2ItemSpawnXRange = new Vector2(-20f, 25f);
        static readonly Vector2 s_v2ItemSpawnYRange = new Vector2(3f, 16f);

        // ItemPrep's fragments start 100 units out in its own space: at this scale they close in from 2 units.
        const float c_fItemPrepScale = 0.02f;

        static partial void BuildItems(ItemManager a_ItemManager)
        {
            // ItemManager drops the preps, not the items; each prep hands over to its real item.
            a_ItemManager.m_ItemArray = new GameObject[] { ItemPrepPrefab("Mystic Mask Prep", MysticMaskPrefab()), ItemPrepPrefab("Zieque Zapper Prep", ZiequeZapperPrefab()) };
            // One rating per entry of m_ItemArray, in the same order; the equal values treat both
            // items alike.
            a_ItemManager.m_ItemStageAppearanceRating = new float[] { 1f, 1f };
            a_ItemManager.m_v2StageXAxisSpawnRange = s_v2ItemSpawnXRange;
            a_ItemManager.m_v2StageYAxisSpawnRange = s_v2ItemSpawnYRange;
            a_ItemManager.m_LMGroundDetection = c_iGroundMask;
        }

        // What ItemManager drops: three fragments that close in, then the real item in their place.
        public static GameObject ItemPrepPrefab(string a_Name, GameObject a_RealItem)
        {
            return SceneKit.Prefab(a_Name, p =>
            {
                // Only x and y shrink; z stays 1.
                p.transform.localScale = new Vector3(c_fItemPrepScale, c_fItemPrepScale, 1f);
                ItemPrep prep = p.AddComponent<ItemPrep>();
                prep.m_gOMyRealItem = a_RealItem;
                prep.m_TFragment1 = ItemFragment(1, p.transform);
                prep.m_TFragment2 = ItemFragment(2, p.transform);
                prep.m_TFragment3 = ItemFragment(3, p.transform);
            });
        }

        static Transform ItemFragment(int a_iNumber, Transform a_Prep)
        {
            GameObject fragment = SceneKit.Make("Fragment " + a_iNumber, a_Prep);
            fragment.AddComponent<SpriteRenderer>();
            return fragment.transform;
        }

        // Thrown, it sticks to the head of whoever it meets and mystifies them while worn.
        public static GameObject MysticMaskPrefab()
        {
            return SceneKit.Prefab("Mystic Mask", p =>
            {
                // The circle's bottom is 0.25 under the centre, so the ground check at 0.3125
                // reaches 0.0625 below it.
                ItemMysticMask mask = ItemBody<ItemMysticMask>(p, "Mystic Mask", 1f, 0.3125f);
                p.AddComponent<CircleCollider2D>().radius = 0.25f;
                mask.m_SFXDissolve = SceneKit.Clip("Mystic Mask Dissolve");
                mask.m_SFXAttaching = SceneKit.Clip("Mystic Mask Attaching");
            });
        }

        // Thrown, it plants itself and raises a tower on each side; the towers fire sparks at each other until it breaks down.
        // The right tower is turned about Y so that its right, along which its sparks fly, faces the left tower. Planted, the
        // zapper stands half a unit over the ground, which its ground check must still touch.
        public static GameObject ZiequeZapperPrefab()
        {
            // Built once, outside the prefab builder, so both towers share one spark prefab.
            GameObject spark = ZiequeZapperSparkPrefab();
            return SceneKit.Prefab("Zieque Zapper", p =>
            {
                ItemZiequeZapper zapper = ItemBody<ItemZiequeZapper>(p, "Zieque Zapper", 2f, 0.5f);
                // The box's bottom is 0.25 under the centre, and the ground check at 0.5 sits a
                // further 0.25 below it.
                p.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
                zapper.m_SFXDigging = SceneKit.Clip("Zieque Zapper Digging");
                // The towers sit at x -0.5 and 0.5, one unit apart.
                zapper.m_gOLeftTower = ZiequeZapperTower("Left Tower", p.transform, -0.5f, spark);
                zapper.m_gORightTower = ZiequeZapperTower("Right Tower", p.transform, 0.5f, spark);
                zapper.m_gORightTower.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            });
        }

        // A tower stays hidden and out of contact until the zapper has dug in.
        static GameObject ZiequeZapperTower(string a_Name, Transform a_Zapper, float a_fX, GameObject a_Spark)
        {
            // Tagged "Item" on the item layer, like the zapper itself.
            GameObject tower = SceneKit.Make(a_Name, a_Zapper, a_fX, 0f, "Item", c_iLayerItem);
            tower.AddComponent<Animator>();
            tower.AddComponent<AudioSource>();
            BoxCollider2D box = tower.AddComponent<BoxCollider2D>();
            box.size = new Vector2(0.5f, 1f);
            // A trigger, so sparks and fighters report contact without being pushed by the tower.
            box.isTrigger = true;
            box.enabled = false;
            tower.AddComponent<SpriteRenderer>().enabled = false;
            ItemZiequeZapper_Tower script = tower.AddComponent<ItemZiequeZapper_Tower>();
            script.m_gOCharge = a_Spark;
            script.m_SFXDiggingUp = SceneKit.Clip("Zieque Tower Digging Up");
            script.m_SFXCharging = SceneKit.Clip("Zieque Tower Charging");
            script.m_SFXBreaking = SceneKit.Clip("Zieque Tower Breaking");
            return tower;
        }

        // The spark a tower fires: it moves itself, so its body has no gravity.
        public static GameObject ZiequeZapperSparkPrefab()
        {
            return SceneKit.Prefab("Zieque Zapper Spark", p =>
            {
                p.tag = c_szProjectileTag;
                p.AddComponent<Rigidbody2D>().gravityScale = 0f;
                CircleCollider2D circle = p.AddComponent<CircleCollider2D>();
                circle.radius = 0.25f;
                // A trigger, so it reports contact instead of being deflected.
                circle.isTrigger = true;
                p.AddComponent<SpriteRenderer>();
                p.AddComponent<ItemZiequeZapper_Spark>();
            });
        }

        // What every item has: its body on the item layer, animator, particles, sound, and the ground check at its foot.
        static T ItemBody<T>(GameObject a_Item, string a_Name, float a_fMass, float a_fFootDepth) where T : ItemBase
        {
            // Both Kaizen projectiles match this tag and fly on without dispersing or dealing
            // damage.
            a_Item.tag = "Item";
            a_Item.layer = c_iLayerItem;
            a_Item.AddComponent<Animator>();
            a_Item.AddComponent<ParticleSystem>();
            a_Item.AddComponent<Rigidbody2D>().mass = a_fMass;
            a_Item.AddComponent<SpriteRenderer>();
            a_Item.AddComponent<AudioSource>();
            T item = a_Item.AddComponent<T>();
            item.m_SFXImpact = SceneKit.Clip(a_Name + " Impact");
            // The ground check is a child placed a_fFootDepth under the item's centre.
            item.m_TItemGroundCheck = SceneKit.Make("Ground Check", a_Item.transform, 0f, -a_fFootDepth).transform;
            item.m_LMGroundedCheck = c_iGroundMask;
            return item;
        }
    }
}
