/*
 * Player-number tag on a portrait. Its active flag drives the animator, and turning it on or off
 * also switches the parent BustSelection.
 */
using UnityEngine;

public class BustIDButton : MonoBehaviour
{
    // Integers, Floats, and Bools
    public int m_IDNumber = 1;
    /// <summary>
    /// Starts false, but BustSelection.Start sets it true.
    /// </summary>
    private bool m_bActive = false;

    // Object Fields
    private Animator m_Animator;

    // Use this for initialization
    void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    public void setActiveStatus(bool a_Status)
    {
        m_bActive = a_Status;
        m_Animator.SetBool("Active", m_bActive);
    }

    public bool getActiveStatus()
    {
        return m_bActive;
    }

    public void TurnOnPlayer()
    {
        setActiveStatus(true);
        // The parent transform must carry a BustSelection, or this throws.
        transform.parent.GetComponent<BelneTraBust.BustSelection>().TurnOnPlayer();
    }

    public void TurnOffPlayer()
    {
        setActiveStatus(false);
        transform.parent.GetComponent<BelneTraBust.BustSelection>().TurnOffPlayer();
    }
}
