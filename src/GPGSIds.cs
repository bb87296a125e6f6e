/// <summary>
/// Holds string constants for Google Play Games achievement and event identifiers, which other code
/// refers to by name. Because they are const, C# copies each value into the code that uses it, so
/// any assembly using them must be recompiled after a value changes.
/// </summary>
public static class GPGSIds
{
    public const string adwords_ios_dl_label = "";
    public const string adwords_ios_iap_label = "";
    public const string adwords_android_iap_label = "";
    public const string achievement_chapitre_1 = "ACHIEVEMENT_CHAPITRE_1_ID";
    public const string achievement_chapitre_2 = "ACHIEVEMENT_CHAPITRE_2_ID";
    public const string achievement_chapitre_3 = "ACHIEVEMENT_CHAPITRE_3_ID";
    public const string achievement_chapitre_4 = "ACHIEVEMENT_CHAPITRE_4_ID";
    public const string achievement_chapitre_5 = "ACHIEVEMENT_CHAPITRE_5_ID";
    public const string achievement_chapitre_6 = "ACHIEVEMENT_CHAPITRE_6_ID";
    public const string achievement_chapitre_7 = "ACHIEVEMENT_CHAPITRE_7_ID";
    public const string achievement_chapitre_8 = "ACHIEVEMENT_CHAPITRE_8_ID";
    public const string achievement_chapitre_9 = "ACHIEVEMENT_CHAPITRE_9_ID";
    public const string achievement_amitis = "ACHIEVEMENT_AMITIS_ID";
    public const string achievement_chapitre_10 = "ACHIEVEMENT_CHAPITRE_10_ID";
    public const string achievement_chapitre_11 = "ACHIEVEMENT_CHAPITRE_11_ID";
    public const string event_tutorial_start = "EVENT_TUTORIAL_START_ID";
    public const string event_tutorial_firstname = "EVENT_TUTORIAL_FIRSTNAME_ID";
    public const string event_tutorial_lastname = "EVENT_TUTORIAL_LASTNAME_ID";
    public const string event_tutorial_end = "EVENT_TUTORIAL_END_ID";
}
