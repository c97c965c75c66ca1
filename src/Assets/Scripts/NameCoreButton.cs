using UnityEngine;


public class NameCoreButton : MonoBehaviour {

    Animator m_Animator;
    bool m_bActive = true;

	// Use this for initialization
	void Awake () {

        m_Animator = GetComponent<Animator>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void DeactivateButton()
    {
        // Needs an Animator on this object with a bool parameter named Active.
        m_Animator.SetBool("Active", false);

        m_bActive = false;
    }


    public void ActivateButton()
    {

        m_Animator.SetBool("Active", true);

        m_bActive = true;
    }

}
