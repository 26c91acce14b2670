using UnityEngine;

public class StaticData
{
    /// <summary>
    /// The device language's name, compared with SystemLanguage names by the callers.
    /// </summary>
    public static string language = Application.systemLanguage.ToString();

    // Only the English names are generated, so every language reads them.
    public static TextNames textSettings = new TextNamesEnglish();

    private const string SERVICE_EMAIL = "support@example.com";

    /// <summary>
    /// Opens the mail app on a feedback mail to the service address; the subject carries the user
    /// id.
    /// </summary>
    public static void SendEmail()
    {
        Application.OpenURL("mailto:" + SERVICE_EMAIL + "?subject=" + WWW.EscapeURL("Feedback " + UserInformation.userID));
    }
}
