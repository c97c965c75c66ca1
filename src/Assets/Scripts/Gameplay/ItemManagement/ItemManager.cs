/**********************************************
 * A script for keeping track of all items in the game level.
 **********************************************/
using UnityEngine;
using System.Collections.Generic;

namespace ItemManagement
{
    public class ItemManager : MonoBehaviour
    {
        // Constants
        // Represents how height above ground an item should spwan
        private const float c_fYAxisGroundOffsetForSpawning = 2.5f;

        // This is the distance the ground detection ray can travel
        // to find a suitable spawning ground site for an item.
        private const float c_fSpawnLocationRayCastMaxDist = 10.0f;

        //  Spawn location can incrementally climb to avoid spawning in the ground.
        private const float c_fSpawnLocationGroundClimbIncrement = 0.25f;

        // Items cannot spawn in too suddenly during the game, so this is the wait time
        // before you can spawn in items during gameplay.
        private const int c_iInitialSpawnWaitFrames = 450;


        // Public objects
        // Directly drag and drop item prefabs here.  
        // List should contain each item's kind.
        public GameObject[] m_ItemArray;

        // This is a global boundary for item appearance
        // due to mechanical relevance at different X and Y axis lines
        public Vector2 m_v2StageXAxisSpawnRange = Vector2.zero;
        /// <summary>
        /// Each range is (min, max) for Random.Range, in world units.
        /// </summary>
        public Vector2 m_v2StageYAxisSpawnRange = Vector2.zero;

        /// <summary>
        /// Relative weights, parallel to m_ItemArray: weights {1, 3} give the second item three
        /// times the first item's odds.
        /// </summary>
        public float[] m_ItemStageAppearanceRating;

        // Public masks
        public LayerMask m_LMGroundDetection;

        // Private objects
        // Represents probabilities being tweaked in the Start method
        // representing the odds of spawning this item.
        private float[] m_fItemEndProbabilityArray;

        // Represents active list of items for some logic.
        private List<GameObject> m_lItemList;

        //
        // Private variables
        //
        // Holds the tick for knowing the most recent time an item spawned.
        // In the case of program start, the spawn time will be 0
        // Also holds current tick count, next item spawn tick count, count
        // thereafter, etc.
        private int m_iPreviousItemSpawnTick;
        private int m_iCurrentTick;
        private int m_iNextItemSpawnTick;

        // How long this program should wait before spawning another
        // item in, in frames
        private int m_iMinWaitUntilNextSpawn = 450;
        /// <summary>
        /// Integer Random.Range excludes its max, so waits fall between 450 and 899 frames.
        /// </summary>
        private int m_iMaxWaitUntilNextSpawn = 900;

        // Holds the total number of likelihoods.
        private float m_fTotalAppearanceValue;


        void Start()
        {
            // Instantiate list of spawnables
            m_fItemEndProbabilityArray = new float[m_ItemArray.Length];

            // Instantiate item list
            m_lItemList = new List<GameObject>();

            // Initialize variables
            m_fTotalAppearanceValue = 0.0f;

            // This lengths of these arrays should absolutely be exact.  Go into the inspector and make sure they are.
            if(m_ItemArray.Length == m_ItemStageAppearanceRating.Length)
            {
                // If the lengths differ, the total stays 0 and CalculateNextItemToSpawn always
                // picks index 0.
                if(m_ItemArray.Length > 0)
                {
                    // Figure out the total probabilities for entry into the draft
                    for(int i = 0; i < m_ItemArray.Length; i++)
                    {
                        m_fTotalAppearanceValue += m_ItemStageAppearanceRating[i];
                        // Stores each item's own weight, not a running sum; the draft subtracts
                        // weights in turn.
                        m_fItemEndProbabilityArray[i] = m_ItemStageAppearanceRating[i];
                    }
                }
            }
            // Otherwise, there's a mismatch somewhere, and we should let the Unity engine know.
            else
            {
                Debug.Log("Item appearance array length issues.  Time to fix that balance.");
            }

            // upon program start, an item would be spawned in at program start
            // so it's appropriate to initialize it this way
            m_iPreviousItemSpawnTick = Time.frameCount;
            // The first spawn comes 900 to 1349 frames after Start, which is 15 to about 22.5 s at
            // 60 fps.
            m_iNextItemSpawnTick = Random.Range(m_iMinWaitUntilNextSpawn + c_iInitialSpawnWaitFrames, m_iMaxWaitUntilNextSpawn + c_iInitialSpawnWaitFrames) + m_iPreviousItemSpawnTick;
        }

        void Update()
        {
            // Time.frameCount is the timebase, so the spawn pace follows frame rate, not seconds.
            m_iCurrentTick = Time.frameCount;

            // When the next item is due for spawning in...
            if(m_iCurrentTick >= m_iNextItemSpawnTick)
            {
                // Make a new item using spawning procedures
                GameObject NewItemInstance = Instantiate(m_ItemArray[CalculateNextItemToSpawn()], FindSpawnLocation(), Quaternion.identity) as GameObject;

                // Send itself to the object
                NewItemInstance.GetComponent<Items.ItemPrep>().ReceiveItemManager(gameObject);
                
                // Current spawn tick becomes the previous spawn tick, upon which
                // we then add a number to this previous spawn tick to reach the next
                // tick needed.
                m_iPreviousItemSpawnTick = m_iNextItemSpawnTick;
                // Counting from the scheduled tick rather than the current one keeps one late
                // frame from pushing back every later spawn. Every prefab must carry
                // Items.ItemPrep, and m_ItemArray must not be empty.
                m_iNextItemSpawnTick = Random.Range(m_iMinWaitUntilNextSpawn, m_iMaxWaitUntilNextSpawn) + m_iPreviousItemSpawnTick;
            }            
        }

        // Receive an item to add to the list
        public void ReceiveItemToAddToList(GameObject a_Item)
        {
            // Duplicates are not checked; the same object can be listed twice.
            m_lItemList.Add(a_Item);
        }

        // Receive a request
        public bool RemoveItemFromList(int a_InstanceID)
        {
            // A linear search that removes only the first match. It returns false for an empty
            // list or no match.
            if(m_lItemList.Count > 0)
            {
                bool bLoop = true;
                int iIndex = 0;
            
                while(bLoop)
                {
                    // Compare instance ID, find match
                    if(m_lItemList[iIndex].GetInstanceID() == a_InstanceID)
                    {
                        // Remove it from the list
                        m_lItemList.RemoveAt(iIndex);
                        bLoop = false;

                        // Return true to inform the client that the item was found.
                        return true;
                    }
                    // If not, advance to next item
                    else
                    {
                        iIndex++;

                        // If out of range (at or was), stop the loop
                        if(iIndex >= m_lItemList.Count)
                        {
                            bLoop = false;
                        }
                        // Otherwise, travel to next index and loop
                        else
                        {
                            bLoop = true;
                        }
                    }
                }

                // By the time it's here, something went wrong - return false
                return false;
            }
            else
            {
                return false;
            }
        }

        // Helper function for returning all items still in the game
        public List<GameObject> GetItemList()
        {
            // Returns the live list, not a copy; callers' changes show up here.
            return m_lItemList;
        }

        // Helper function for determining item spawn location.
        // Perform a ray cast at the target, going downward at the appropriate
        // degree for a downward angle.  Repeat until a ground is found.
        private Vector2 FindSpawnLocation()
        {
            // Spawn item at a random location between in-game boundaries that it should appear
            Vector2 v2SpawnLoc = new Vector2(Random.Range(m_v2StageXAxisSpawnRange.x, m_v2StageXAxisSpawnRange.y), 
                                             Random.Range(m_v2StageYAxisSpawnRange.x, m_v2StageYAxisSpawnRange.y));

            // For detecting if spawn location is valid (if it spawned where there was ground
            bool bInvalidGround  = true;

            // Retries random points with no attempt limit, so ground on m_LMGroundDetection must
            // lie within 10 units above or below part of the spawn range.
            while(bInvalidGround)
            {
                // First, attempt to see if there's anything directly on the spawn location
                Collider2D ColDown = Physics2D.OverlapPoint(v2SpawnLoc, m_LMGroundDetection);

                // If there is, we're done for now
                if(ColDown != null)
                {
                    // The point is inside ground; the climb loop below lifts it out.
                    bInvalidGround = false;
                    break;
                }

                // Otherwise, raycast downwards and declare hit down ground location
                RaycastHit2D LmostHitDown = Physics2D.Raycast(v2SpawnLoc,
                                                              -Vector2.up,
                                                              c_fSpawnLocationRayCastMaxDist,
                                                              m_LMGroundDetection);

                // If there is something down collider, we're done for now.
                if(LmostHitDown.collider != null)
                {
                    // Update spawn location
                    v2SpawnLoc = LmostHitDown.point;
                    // The hit point is on the ground's top surface below the point.
                    bInvalidGround = false;
                    break;
                }

                // Otherwise, raycast upwards and declare hit ground location
                LmostHitDown = Physics2D.Raycast(v2SpawnLoc,
                                                 Vector2.up,
                                                 c_fSpawnLocationRayCastMaxDist,
                                                 m_LMGroundDetection);

                // If there is something up collider, we're done for now.
                if(LmostHitDown.collider != null)
                {
                    // Update spawn location
                    v2SpawnLoc = LmostHitDown.point;
                    // Reached only when nothing lies below; this hit is the underside of ground
                    // above, and the climb moves it up through that collider.
                    bInvalidGround = false;
                    break;
                }
                // Otherwise, attempt spawn location again to find nothing
                else
                {
                    bInvalidGround = true;
                    v2SpawnLoc = new Vector2(Random.Range(m_v2StageXAxisSpawnRange.x, m_v2StageXAxisSpawnRange.y),
                                             Random.Range(m_v2StageYAxisSpawnRange.x, m_v2StageYAxisSpawnRange.y));
                }
            }

            
            // Climb the height of the item above a flat ground.
            // Keep track of collider height with this boolean.
            bInvalidGround = true;

            while(bInvalidGround)
            {
                // First, attempt to see if there's anything directly on the spawn location
                Collider2D ColDown = Physics2D.OverlapPoint(v2SpawnLoc, m_LMGroundDetection);

                // If there is, then add a small increment to the y axis, which will
                // cause the spawn location to attempt to climb a ground collider.
                if(ColDown != null)
                {
                    // Climbs in 0.25 steps: a point 0.6 deep needs three steps, ending 0.15 above
                    // the surface.
                    v2SpawnLoc.y += c_fSpawnLocationGroundClimbIncrement;
                    bInvalidGround = true;
                }
                // Otherwise, we're done with this mechanic and can go into something else.
                else
                {
                    // Add measured ground offset height because the item needs to spawn above ground
                    // and not close to it.
                    v2SpawnLoc.y += c_fYAxisGroundOffsetForSpawning;

                    // Now try the spawn location for ground at this new height.
                    ColDown = Physics2D.OverlapPoint(v2SpawnLoc, m_LMGroundDetection);

                    // If there is, then add a small increment to the y axis, which will
                    // cause the spawn location to attempt to climb a ground collider.
                    if(ColDown != null)
                    {
                        // After the 2.5 lift the point may enter another collider; climbing
                        // continues from there and the lift is applied again once it is clear.
                        v2SpawnLoc.y += c_fSpawnLocationGroundClimbIncrement;
                        bInvalidGround = true;
                    }
                    else
                    {
                        // At this point, if the spawn location is good, then we're done.
                        bInvalidGround = false;
                    }
                }
                
            }

            return v2SpawnLoc;
        }
        
        // Each item will have a separate probability for appearing.  This procedure
        // is to give proper timing and distribution for selecting the next item.
        private int CalculateNextItemToSpawn()
        {
            // Index 0 is the result whenever the total weight is 0.
            int iReturnIndex = 0;
            bool bDrafting = true;

            // Only proceed if the sum  is greater than zero - from a Math perspective, 
            // we cannot divide by zero.
            if(m_fTotalAppearanceValue > 0.0f)
            {
                // Get the number 
                float fRan = Random.Range(0, m_fTotalAppearanceValue);

                // Find which item has the highest probability above this threshold.
                while(bDrafting)
                {
                    // Check whether this index is out of range.
                    if(iReturnIndex + 1 >= m_ItemArray.Length)
                    {
                        // end the draft
                        bDrafting = false;
                    }
                    // Else, inspect this index for a non-zero probability
                    else
                    {
                        // If there is one, inspect whether the random generated number
                        // is less than the end probability.
                        if(m_fItemEndProbabilityArray[iReturnIndex] > 0.0f)
                        {
                            // If so, then we have the index and the loop is ended.
                            if(fRan <= m_fItemEndProbabilityArray[iReturnIndex])
                            {
                                // fRan is within this item's weight, so it is picked.
                                bDrafting = false;
                            }
                            // If not, add the end probability of an item to the result
                            // and increment the index.
                            else
                            {
                                // Move past this item's share. Weights {1, 3, 2} with a draw of
                                // 4.5: 3.5 after index 0, 0.5 after index 1, then index 2 is the
                                // last and is returned.
                                fRan -= m_fItemEndProbabilityArray[iReturnIndex];
                                iReturnIndex++;
                            }
                        }
                        // Otherwise, increment this index and find a new one with proper odds
                        else
                        {
                            // Items with weight 0 are never picked unless they are the last index.
                            iReturnIndex++;
                        }
                        
                    }
                }
            }

            // By this point, the highest probability item spawns.
            return iReturnIndex;
        }
    }

}
