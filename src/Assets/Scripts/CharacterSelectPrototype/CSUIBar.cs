using UnityEngine;
using CharacterSelectionManager;

/// <summary>
/// Slider bar that forwards a cursor x position with its world-space extents to the manager.
/// </summary>
public class CSUIBar : MonoBehaviour
{
    // Manager
    [SerializeField] public GameObject m_CharSelectManager;

    // Extents
    [SerializeField] public float m_fLeftExtreme = 0;
    [SerializeField] public float m_fRightExtreme = 0;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public bool NotifyBarTrigger(float a_fXAxisPos)
    {
        // The cursor uses the result to choose between the select and cancel sounds.
        return m_CharSelectManager.GetComponent<CharSelectManager>().ReceiveBarModification(a_fXAxisPos, m_fLeftExtreme, m_fRightExtreme);
    }
}
