/*
 * Arrow control that asks the manager each frame whether it should look active. When triggered it
 * forwards its direction to the manager and returns whether the change was accepted.
 */
using UnityEngine;
using CharacterSelectionManager;

public class CSUIArrow : MonoBehaviour
{
    public GameObject m_CharSelectManager = null;
    public bool m_bIncrement = true;
    private Animator m_AnimatorComponent = null;

	// Use this for initialization
	void Start ()
    {
        m_AnimatorComponent = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Needs Start to have cached the animator and the manager object to carry
        // CharSelectManager.
        m_AnimatorComponent.SetBool("Active", m_CharSelectManager.GetComponent<CharSelectManager>().RequestArrowActiveStatus(m_bIncrement));
	}

    public bool NotifyArrowTrigger()
    {
        return m_CharSelectManager.GetComponent<CharSelectManager>().ReceiveArrowModification(m_bIncrement);
    }
}
