/*
 * Loads character matchup quotes from an XML file and answers lookups by speaker and target.
 * DeserializeItemValueFromFile reads the whole file as text, re-encodes it as UTF-8 bytes and
 * hands it to an XmlSerializer for OoBQuote, which replaces the stored quote list and sets the
 * read flag. getCharQuote and getParticularQuote map a character enum value to a fixed position in
 * CharacterArray, so the XML's CharacterQuote entries must appear in that order.
 * getParticularQuote then picks the speaker's field for the chosen target.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

public class OoBQuoteReader
{
	//-----FIELDS-----
    private bool        m_bRead = false;
    /// <summary>
    /// Starts as an OoBQuote whose CharacterArray holds no entries; each successful parse replaces
    /// it whole.
    /// </summary>
    private OoBQuote    m_QuoteList = new OoBQuote();


	//-----METHODS-----
    //-------------------------------------------------
    //CheckIfRead: public access if xml has been parsed
    //-------------------------------------------------
    public bool CheckIfRead()
    {
        return m_bRead;
    }

    /// <summary>
    /// Returns the stored object itself, not a copy, so changes made by the caller show up in later
    /// lookups.
    /// </summary>
    public OoBQuote getQuoteList()
    {
        return m_QuoteList;
    }

    /// <summary>
    /// Speaker index follows enum order Kaizen 0, Hina 1, Nekuen 2, Mana 3, Psyren 4, Miroi 5,
    /// Drake 6, Zieque 7; any other value falls back to index 0. For example, eCMCMana returns
    /// CharacterArray[3]. The parsed list needs at least eight entries for every case to resolve.
    /// </summary>
    public CharacterQuote getCharQuote( PlayerSlot.eCMChar a_Speaker )
    {
        // Placeholder only: every branch of the switch below overwrites it.
        CharacterQuote speaker = new CharacterQuote();
        switch( a_Speaker )
        {
            case PlayerSlot.eCMChar.eCMCKaizen:
                speaker = m_QuoteList.CharacterArray[0];
                break;

            case PlayerSlot.eCMChar.eCMCHina:
                speaker = m_QuoteList.CharacterArray[1];
                break;

            case PlayerSlot.eCMChar.eCMCNekuen:
                speaker = m_QuoteList.CharacterArray[2];
                break;

            case PlayerSlot.eCMChar.eCMCMana:
                speaker = m_QuoteList.CharacterArray[3];
                break;

            case PlayerSlot.eCMChar.eCMCPsyren:
                speaker = m_QuoteList.CharacterArray[4];
                break;

            case PlayerSlot.eCMChar.eCMCMiroi:
                speaker = m_QuoteList.CharacterArray[5];
                break;

            case PlayerSlot.eCMChar.eCMCDrake:
                speaker = m_QuoteList.CharacterArray[6];
                break;

            case PlayerSlot.eCMChar.eCMCZieque:
                speaker = m_QuoteList.CharacterArray[7];
                break;

            default:
                speaker = m_QuoteList.CharacterArray[0];
                break;
        }
        return speaker;
    }

    /// <summary>
    /// Uses the same speaker-to-index table as getCharQuote, then the target picks which Vs field
    /// to return. For example, speaker Hina and target Drake returns CharacterArray[1].VsDrake. A
    /// target value with no case falls back to VsKaizen.
    /// </summary>
    public string getParticularQuote( PlayerSlot.eCMChar a_Speaker, PlayerSlot.eCMChar a_Target )
    {
        CharacterQuote speaker = new CharacterQuote();
        switch (a_Speaker)
        {
            case PlayerSlot.eCMChar.eCMCKaizen:
                speaker = m_QuoteList.CharacterArray[0];
                break;

            case PlayerSlot.eCMChar.eCMCHina:
                speaker = m_QuoteList.CharacterArray[1];
                break;

            case PlayerSlot.eCMChar.eCMCNekuen:
                speaker = m_QuoteList.CharacterArray[2];
                break;

            case PlayerSlot.eCMChar.eCMCMana:
                speaker = m_QuoteList.CharacterArray[3];
                break;

            case PlayerSlot.eCMChar.eCMCPsyren:
                speaker = m_QuoteList.CharacterArray[4];
                break;

            case PlayerSlot.eCMChar.eCMCMiroi:
                speaker = m_QuoteList.CharacterArray[5];
                break;

            case PlayerSlot.eCMChar.eCMCDrake:
                speaker = m_QuoteList.CharacterArray[6];
                break;

            case PlayerSlot.eCMChar.eCMCZieque:
                speaker = m_QuoteList.CharacterArray[7];
                break;

            default:
                speaker = m_QuoteList.CharacterArray[0];
                break;
        }

        string quoteOut = string.Empty;
        switch (a_Target)
        {
            case PlayerSlot.eCMChar.eCMCKaizen:
                quoteOut = speaker.VsKaizen;
                break;

            case PlayerSlot.eCMChar.eCMCHina:
                quoteOut = speaker.VsHina;
                break;

            case PlayerSlot.eCMChar.eCMCNekuen:
                quoteOut = speaker.VsNekuen;
                break;

            case PlayerSlot.eCMChar.eCMCMana:
                quoteOut = speaker.VsMana;
                break;

            case PlayerSlot.eCMChar.eCMCPsyren:
                quoteOut = speaker.VsPsyren;
                break;

            case PlayerSlot.eCMChar.eCMCMiroi:
                quoteOut = speaker.VsMiroi;
                break;

            case PlayerSlot.eCMChar.eCMCDrake:
                quoteOut = speaker.VsDrake;
                break;

            case PlayerSlot.eCMChar.eCMCZieque:
                quoteOut = speaker.VsZieque;
                break;

            default:
                quoteOut = speaker.VsKaizen;
                break;
        }
        return quoteOut;
    }

    //-------------------------------------------------
    //DeserializeItemValueFromFile: read and parse the quote xml
    //-------------------------------------------------
    public bool DeserializeItemValueFromFile( string a_FilePath )
    {
        // Cleared before anything else, so a failed attempt never reports the old data as freshly
        // read.
        m_bRead = false;
        // File.OpenText reads the file as UTF-8 and throws when the path does not exist; the
        // exception is not caught here.
        StreamReader fileReader = File.OpenText( a_FilePath );
        string xmlText = fileReader.ReadToEnd();
        fileReader.Close();

        // An empty file returns false and keeps the previously loaded quote list in place.
        if( xmlText == string.Empty )
            return false;

        // A malformed document makes Deserialize throw out of this method before m_bRead is set to
        // true.
        m_QuoteList = (OoBQuote)DeserializeObject( xmlText );
        m_bRead = true;
        return true;
    }

    private object DeserializeObject( string a_XMLizedString )
    {
        XmlSerializer serializer = new XmlSerializer( typeof(OoBQuote) );
        MemoryStream stream = new MemoryStream( StringToUTF8ByteArray( a_XMLizedString ) );
        XmlReaderSettings settings = new XmlReaderSettings();
        // With no resolver, external resources referenced by the document are not fetched while
        // reading.
        settings.XmlResolver = null;
        XmlReader reader = XmlReader.Create( stream, settings );
        return serializer.Deserialize( reader );
    }

    /// <summary>
    /// Turns the text back into bytes so it can be wrapped in a MemoryStream for XmlReader.
    /// </summary>
    private byte[] StringToUTF8ByteArray( string a_XMLString )
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes( a_XMLString );
        return byteArray;
    }
};
