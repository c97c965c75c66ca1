/*
 * Toggles one portrait between human and AI control, showing the state through the animator's "AI"
 * and "Active" bools. While the button is deactivated, toggling does nothing.
 */
using UnityEngine;

public class BustPlayStyleButton : MonoBehaviour
{
    // Bool Values
    private bool m_bAI = false;
    private bool m_bActive = true;

    // Object Fields
    private Animator m_Animator;

    // Use this for initialization
    void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TogglePlayStyle()
    {
        // Ignored while deactivated, so a turned-off slot keeps its play style.
        if (m_bActive)
        {
            if (m_bAI == true)
            {
                m_bAI = false;
            }
            else
            {
                m_bAI = true;
            }

            m_Animator.SetBool("AI", m_bAI);
        }
    }

    public void DeactivateButton()
    {
        m_bActive = false;
        m_Animator.SetBool("Active", false);
    }

    public void ActivateButton()
    {
        m_bActive = true;
        m_Animator.SetBool("Active", true);
    }

    /// <summary>
    /// Unlike TogglePlayStyle, this ignores m_bActive and always applies.
    /// </summary>
    public void setPlaystyle(bool a_AIControlled)
    {
        m_bAI = a_AIControlled;
        m_Animator.SetBool("AI", m_bAI);
    }

    public bool getPlaystyle()
    {
        return m_bAI;
    }
}
