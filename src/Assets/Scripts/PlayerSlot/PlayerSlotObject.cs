/*
 * Stores player choices for four slots in parallel arrays (active flag, character, input style,
 * profile name), plus one selected stage. It also turns stage and character values into display
 * names and font colours. Initialize must run before any slot getter or setter, because it creates
 * the arrays; it resets every slot to inactive, eCMCNull, eCMINull and an empty name, and the
 * stage to eSKaizenHonden. Slot methods take a zero-based index, so only 0 to 3 are valid.
 */
using UnityEngine;
using System.Xml.Schema;

namespace PlayerSlot
{
	public class PlayerSlotObject : MonoBehaviour
	{
		// Constants	
		private const int c_iMaxNumberPlayerSlots = 4;
		
		// Private members
		private bool[]			m_bActive;
		/// <summary>
		/// Index i in each array describes the same slot.
		/// </summary>
		private eCMChar[]		m_Character;
		private eCMInput[]		m_InputStyle;
		private string[]		m_sProfileName;
		/// <summary>
		/// The initializer sets a stage even before Initialize, which then assigns the same value
		/// again.
		/// </summary>
		private eStage			m_Stage = eStage.eSKaizenHonden;
		
		public void Initialize()
		{
			m_bActive = new bool[c_iMaxNumberPlayerSlots];
			m_Character = new eCMChar[c_iMaxNumberPlayerSlots];
			m_InputStyle = new eCMInput[c_iMaxNumberPlayerSlots];
			m_sProfileName = new string[c_iMaxNumberPlayerSlots];
			
			for (int i = 0; i < c_iMaxNumberPlayerSlots; i++)
			{
				m_bActive[i] = false;
				m_Character[i] = eCMChar.eCMCNull;
				m_InputStyle[i] = eCMInput.eCMINull;
				m_sProfileName[i] = string.Empty;
			}
			m_Stage = eStage.eSKaizenHonden;
		}
		
		// Helper methods	
		public string getStringOfCurrentStage()
		{
			return getStringOfStage(m_Stage);
		}
		public string getStringOfStage(eStage a_Stage)
		{
			string sResult = string.Empty;
			// Each listed stage maps to its display name; any other value is logged and falls back
			// to the dojo name, so the result is never empty.
			switch (a_Stage)
			{
			case eStage.eSMrBishounenDojo:
				sResult = "Mr. Bishounen's Dojo";
				break;
			case eStage.eSKaizenHonden:
				sResult = "Kaizen's Honden Shrine";
				break;
			case eStage.eSHinaOpera:
				sResult = "Hina's Opera House";
				break;
			case eStage.eSNekuenCaravan:
				sResult = "Nekuen's Caravan";
				break;
			case eStage.eSManaFactory:
				sResult = "Mana's Factory";
				break;
			case eStage.eSPsyrenCarnival:
				sResult = "Psyren's Carnival";
				break;
			case eStage.eSMiroiCastle:
				sResult = "Miroi's Castle";
				break;
			case eStage.eSDrakeGrotto:
				sResult = "Drake's Grotto";
				break;
			case eStage.eSZiequePark:
				sResult = "Zieque's Skate Park";
				break;
			case eStage.eSElitestIvoryTower:
				sResult = "Elitist Ivory Tower";
				break;
			default:
				Debug.Log("Unexpected stage received.  Assuming default of Mr. Bishounen's Dojo.");
				sResult = "Mr. Bishounen's Dojo";
				break;
			}
			return sResult;
		}
		public string ConvertCharToString(eCMChar a_Char)
		{
			string sResult = string.Empty;
			// Returns the bare name that CastPanelCarousel appends to its sprite path; eCMCNull
			// and any other unlisted value log a message and give Kaizen.
			switch (a_Char)
			{
			case eCMChar.eCMCKaizen:
				sResult = "Kaizen";
				break;
			case eCMChar.eCMCHina:
				sResult = "Hina";
				break;
			case eCMChar.eCMCNekuen:
				sResult = "Nekuen";
				break;
			case eCMChar.eCMCMana:
				sResult = "Mana";
				break;
			case eCMChar.eCMCPsyren:
				sResult = "Psyren";
				break;
			case eCMChar.eCMCMiroi:
				sResult = "Miroi";
				break;
			case eCMChar.eCMCDrake:
				sResult = "Drake";
				break;
			case eCMChar.eCMCZieque:
				sResult = "Zieque";
				break;
			default:
				Debug.Log("Unexpected character.  Assuming Kaizen.");
				sResult = "Kaizen";
				break;
			}
			return sResult;
		}
		public Color getCharFontColor(eCMChar a_Char)
		{
			Color cResult;
			// Unlisted characters, eCMCNull included, get opaque black without a log message.
			switch (a_Char)
			{
			case eCMChar.eCMCKaizen:
				cResult = new Color(0.0f, 1.0f, 0.664f, 1.0f);
				break;
			case eCMChar.eCMCHina:
				cResult = new Color(1.0f, 0.0f, 0.0f, 1.0f);
				break;
			case eCMChar.eCMCNekuen:
				cResult =  new Color(0.0f, 0.0f, 1.0f, 1.0f);
				break;
			case eCMChar.eCMCMana:
				cResult =  new Color(0.664f, 0.332f, 0.0f, 1.0f);
				break;
			case eCMChar.eCMCPsyren:
				cResult =  new Color(1.0f, 0.664f, 1.0f, 1.0f);
				break;
			case eCMChar.eCMCMiroi:
				cResult =  Color.white;
				break;
			case eCMChar.eCMCDrake:
				cResult =  new Color(0.664f, 0.0f, 0.664f, 1.0f);
				break;
			case eCMChar.eCMCZieque:
				cResult =  new Color(1.0f, 1.0f, 0.0f, 1.0f);
				break;
			default:
				cResult =  new Color(0.0f, 0.0f, 0.0f, 1.0f);
				break;
			}
			return cResult;
		}
		
		// Get methods	
		public bool getActiveStatus(int a_i0BasedSlot)
		{
			// An index outside 0 to 3 throws IndexOutOfRangeException, and a call before
			// Initialize throws NullReferenceException because the array is still null; the same
			// holds for every slot getter and setter below.
			return m_bActive[a_i0BasedSlot];
		}

		public eCMChar getCharacter(int a_i0BasedSlot)
		{
			return m_Character[a_i0BasedSlot];
		}
		
		public string getProfileName(int a_i0BasedSlot)
		{
			return m_sProfileName[a_i0BasedSlot];
		}
		
		public eCMInput getInput(int a_i0BasedSlot)
		{
			return m_InputStyle[a_i0BasedSlot];
		}
		
		public eStage getStage()
		{
			return m_Stage;
		}

		// Set methods	
		public void setActiveStatus(int a_i0BasedSlot, bool a_bStatus)
		{
			m_bActive[a_i0BasedSlot] = a_bStatus;
		}
		
		public void setCharacter(int a_i0BasedSlot, eCMChar a_Character)
		{
			m_Character[a_i0BasedSlot] = a_Character;
		}

		public void setInput(int a_i0BasedSlot, eCMInput a_Input)
		{
			m_InputStyle[a_i0BasedSlot] = a_Input;
		}
		
		public void setProfileName(int a_i0BasedSlot, string a_sProfileName)
		{
			// The name is stored as passed, so a null argument stays null rather than becoming
			// string.Empty.
			m_sProfileName[a_i0BasedSlot] = a_sProfileName;
		}

		public void setStage(eStage a_Stage)
		{
			m_Stage = a_Stage;
		}
	}	
}
