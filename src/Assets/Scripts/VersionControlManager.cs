/*
 * Checks the build against a version file on the server when the scene starts. Start hands Unity
 * the ReadXML coroutine. It downloads the XML, deserializes it into VersionData, rejects it if the
 * key code differs, and records whether Version and SubVersion match the constants. OnGUI shows
 * nothing until that attempt finishes, then shows one of four top-right messages chosen from the
 * three flags and the fetched numbers.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class VersionControlManager : MonoBehaviour 
{
    private const string            c_sVersionControlURL = "http://versions.example/ElemensionalRift/erkcvc.xml";
    private const string            c_sKeyCode = "YOUR_VERSION_KEY_CODE";
    /// <summary>
    /// This build is version 0.6. The server values are compared with it exactly, and then by
    /// order.
    /// </summary>
    private const int               c_iCurrentVersion = 0;
    private const int               c_iCurrentSubVersion = 6;

    private const int               c_iGUIDisplayLabelWidth = 192;
    private const int               c_iGUIDisplayLabelHeight = 64;

    /// <summary>
    /// Null until a download parses, so OnGUI reads it only after m_bVersionRead is set.
    /// </summary>
    private VersionData             m_VersionData;
    private bool                    m_bVersionRead;
    /// <summary>
    /// Set at the end of ReadXML whatever the outcome. It gates all of OnGUI's output.
    /// </summary>
    private bool                    m_bReadAttempt;
    private bool                    m_bVersionPassed;

    private WWW                     m_wwwWebFile;

    /// <summary>
    /// Unity runs an IEnumerator-returning Start as a coroutine. The flags are reset before the
    /// enumerator is returned, so the download begins under a clean state.
    /// </summary>
    public IEnumerator Start()
    {
        m_bVersionRead = false;
        m_bReadAttempt = false;
        m_bVersionPassed = false;
        return ReadXML();
    }

    private void Update() 
    {
    }

    public void OnGUI()
    {
        if( m_bReadAttempt )
        {
            if( m_bVersionRead )
            {
                if( m_bVersionPassed )
                {
                    string sStatusMessage = "Version " + m_VersionData.Version.ToString() + "." + m_VersionData.SubVersion.ToString();
                    // A Gold status shows the bare version; any other status is added as a suffix.
                    if( m_VersionData.Status != "Gold" )
                        sStatusMessage += " (" + m_VersionData.Status + " build)";
                    sStatusMessage += " is verified and current with server!";

                    GUI.Label( new Rect( Screen.width - c_iGUIDisplayLabelWidth, 0.0f, c_iGUIDisplayLabelWidth, c_iGUIDisplayLabelHeight ), sStatusMessage);
                }
                else if( m_VersionData.Version > c_iCurrentVersion || ( m_VersionData.Version == c_iCurrentVersion && m_VersionData.SubVersion > c_iCurrentSubVersion ) )
                {
                    GUI.Label( new Rect( Screen.width - c_iGUIDisplayLabelWidth, 0.0f, c_iGUIDisplayLabelWidth, c_iGUIDisplayLabelHeight ), "This version is outdated!\nNetwork features disabled until updated." );
                }
                else
                {
                    GUI.Label( new Rect( Screen.width - c_iGUIDisplayLabelWidth, 0.0f, c_iGUIDisplayLabelWidth, c_iGUIDisplayLabelHeight ), "Version data is invalid.\n  Please try again.");
                }
            }
            else
            {
                GUI.Label( new Rect( Screen.width - c_iGUIDisplayLabelWidth, 0.0f, c_iGUIDisplayLabelWidth, c_iGUIDisplayLabelHeight ), "Warning!\nUnable to find version control data!");
            }
        }
    }

    public IEnumerator ReadXML()
    {
        m_wwwWebFile = new WWW( c_sVersionControlURL );
        // Suspends the coroutine until the download finishes or fails.
        yield return m_wwwWebFile;

        if ( !string.IsNullOrEmpty ( m_wwwWebFile.error ) )
        {
            Debug.Log ("Error acquiring version control data." + "\n" + m_wwwWebFile.error );
            m_bVersionRead = false;
        }
        else
        {
            string l_Data = m_wwwWebFile.text;
            if( l_Data.ToString() != string.Empty )
            {
                // Null when the text doesn't deserialize, or when the result isn't a VersionData.
                m_VersionData = DeserializeObject( l_Data ) as VersionData;
                if( m_VersionData == null )
                {
                    Debug.Log( "Version control data invalid and aborting read attempt." );
                    m_bVersionRead = false;
                }
                else if( c_sKeyCode != m_VersionData.KeyCode )
                {
                    Debug.Log( "Invalid key code!  Rejecting version control data." );
                    m_bVersionRead = false;
                }
                else
                {
                    if( m_VersionData.Version == c_iCurrentVersion && m_VersionData.SubVersion == c_iCurrentSubVersion )
                        m_bVersionPassed = true;
                    else
                        m_bVersionPassed = false;
                    m_bVersionRead = true;
                }
            }
            else
            {
                Debug.Log( "Version control data invalid and aborting read attempt." );
                m_bVersionRead = false;
            }
        }

        // Set on every path, so OnGUI always shows a status or a warning once the coroutine ends.
        m_bReadAttempt = true;
    }

    /// <summary>
    /// Encodes the text as UTF-8 bytes so it can be read through a stream.
    /// </summary>
    private byte[] StringToUTF8ByteArray( string a_XMLString )
    {
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        byte[] byteArray = encoding.GetBytes( a_XMLString );
        return byteArray;
    }

    private object DeserializeObject( string a_XMLSerializedString )
    {
        // Expects a root element with XmlSerializer's default name for VersionData, since no root
        // name is set.
        XmlSerializer serializer = new XmlSerializer( typeof( VersionData ) );
        MemoryStream memoryStream = new MemoryStream( StringToUTF8ByteArray( a_XMLSerializedString ) );
        XmlTextReader xmlReader = new XmlTextReader( memoryStream );
        // With no resolver, the reader fetches no external DTDs or entities that the document
        // refers to.
        xmlReader.XmlResolver = null;

        // Text that isn't version XML (an error page, a truncated file) gives no data.
        try
        {
            return serializer.Deserialize( xmlReader );
        }
        catch( System.InvalidOperationException )
        {
            return null;
        }
    }

}
