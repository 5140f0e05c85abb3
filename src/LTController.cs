/*
 * Keeps the game's translated strings. It picks a language, makes sure a copy of that language's
 * XML file is in the persistent data folder, and downloads a newer copy when the offered version
 * is above the one recorded in PlayerPrefs. The file is then parsed on a worker thread into a
 * static table that getText reads. InitLanguage and ChangeLanguage both end in CheckVersion, which
 * restores the bundled files, starts a download, or goes straight to FinihsLoadLanguage. A
 * finished download only sets flags, which Update acts on before FinihsLoadLanguage loads the file
 * and reports to the caller's LTInterface.
 */
using UnityEngine;
using System.Net;
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

/// <summary>
/// LTController
/// </summary>
public class LTController : MonoBehaviour
{
    #region ***** SINGLETON vars *****
    /// <summary>
    /// Cached instance, filled lazily by getInstance and reused on every later call.
    /// </summary>
    private static LTController ltcontroller = null;

    #endregion

    #region ATTRIBUTES

    private string urlTranslations = "http://translations.example/uploads/translation/";
    /// <summary>
    /// Key-to-text table for the loaded language. Each load on the worker thread replaces it whole.
    /// It stays null until the first load assigns it, and until then getText returns an empty
    /// string.
    /// </summary>
    private static Hashtable Strings;
    /// <summary>
    /// Fallback table that getText reads when a key is missing from Strings; setLanguageMobile
    /// replaces it with a new table on each load.
    /// </summary>
    private static Hashtable defaultStrings;
    /// <summary>
    /// Prefix joined to an iso code, as in language_es_ES. That name is used for the Resources
    /// asset, the persistent .xml file and the download URL.
    /// </summary>
    private string fileName = "language_";
    /// <summary>
    /// XML element name given to setLanguageMobile ("Language" from every caller here); it is read
    /// only by getText's missing-key log.
    /// </summary>
    private static string actualLanguage;

    /// <summary>
    /// Languages keyed by iso code. Awake seeds three, and UpdateListLanguages merges server
    /// entries. The entry with order 0 is GetLanguage's fallback.
    /// </summary>
    public Dictionary<string, ConfigLanguage> listLanguages = new Dictionary<string, ConfigLanguage>();
    private int actualVersionTranslationGame;
    private LTInterface ltInterface;

    /// <summary>
    /// Operation number handed back unchanged to FinishLoadLT; it is -1 when the caller passes
    /// none.
    /// </summary>
    private int actualOperation;
    /// <summary>
    /// Download flags. The WebClient completion callback writes them and Update reads them every
    /// frame.
    /// </summary>
    private bool startDowload;
    private bool completeDownload;
    private bool errorDownload;

    #endregion
    #region ***** PROPERTIES *****

    /// <summary>
    /// A value type, so a copy read from listLanguages must be written back after editing, as
    /// UpdateListLanguages does.
    /// </summary>
    public struct ConfigLanguage
    {
        public string name;
        public string iso;
        public int order;
        /// <summary>
        /// Offered file version, compared against the installed one stored in PlayerPrefs under
        /// "versionTranslationGame" plus the iso code.
        /// </summary>
        public int version;
    }
    /// <summary>
    /// Gets the instance of the singleton object.
    /// </summary>
    public static LTController getInstance()
    {
        // Looks for a scene object named LTController and instantiates the Resources prefab if
        // there is none. The prefab is renamed so later Find calls match it.
        if (ltcontroller == null)
        {
            GameObject ltcontrollerObject = GameObject.Find("LTController");
            if (ltcontrollerObject == null)
            {
                ltcontrollerObject = Instantiate(Resources.Load("Prefabs/General/LTController"), Vector3.zero, Quaternion.identity) as GameObject;
                ltcontrollerObject.name = "LTController";
            }
            ltcontroller = ltcontrollerObject.GetComponent<LTController>();
        }
        return ltcontroller;
    }

    #endregion

    #region ***** MONO BEHAVIOUR METHODS *****

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // Seeds the three bundled languages, all at version 1 with orders 0 to 2, so Spanish is
        // the fallback. Dictionary.Add throws if an iso code repeats.
        ConfigLanguage language = new ConfigLanguage();
        language.name = "Español";
        language.iso = "es_ES";
        language.version = 1;
        language.order = 0;
        listLanguages.Add(language.iso, language);

        language = new ConfigLanguage();
        language.name = "English";
        language.iso = "en_EN";
        language.version = 1;
        language.order = 1;
        listLanguages.Add(language.iso, language);

        language = new ConfigLanguage();
        language.name = "Português do Brasil";
        language.iso = "pt_BR";
        language.version = 1;
        language.order = 2;
        listLanguages.Add(language.iso, language);

        // Keeps this object, and the download and load state it drives, alive across scene loads.
        DontDestroyOnLoad(transform.gameObject);

    }

    /// <summary>
    /// Initializes language.
    /// </summary>
    public void InitLanguage(LTInterface ltInterfaceAux, int operationAux = -1)
    {
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("InitLanguage "); };         
        ltInterface = ltInterfaceAux;
        actualOperation = operationAux;
        // A language is chosen from the device only when none is set. For example, French maps to
        // "fr_FR", which is not in the list, so GetLanguage returns the order-0 entry (Spanish as
        // seeded).
        if (SystemConfig.getInstance().actualLanguage.iso == null || SystemConfig.getInstance().actualLanguage.iso.Equals(string.Empty))
        {
            SystemConfig.getInstance().actualLanguage = GetLanguage(GetLetterISOCodeFromSystemLanguage(Application.systemLanguage));           
        }

        // Remembered ltInterface and actualOperation are used when loading finishes, which may be
        // several frames later if a download starts.
        CheckVersion(SystemConfig.getInstance().actualLanguage);
    }
    /// <summary>
    /// Sets the language to use
    /// </summary>
    /// <param name="languageAppIsoAux">The language code consists of a two-letter code (ISO 639-1), followed by an underscore and a two-letter code (ISO 3166-1) typically specifying the region.</param>
    public void ChangeLanguage(string languageAppIsoAux, LTInterface ltInterfaceAux, int operationAux = -1)
    {
        ltInterface = ltInterfaceAux;
        actualOperation = operationAux;
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("ChangeLanguage " + languageAppIsoAux); }; 
        // Unknown codes fall back through GetLanguage just as in InitLanguage.
        SystemConfig.getInstance().actualLanguage = GetLanguage(languageAppIsoAux);
        CheckVersion(SystemConfig.getInstance().actualLanguage);
    }

    /// <summary>
    /// Skips the version check and the LTInterface callback, and loads whatever file is already in
    /// persistent storage or the bundled copy.
    /// </summary>
    public void ForeceChangeLanguage(string languageAppIsoAux)
    {
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("ForeceChangeLanguage " + languageAppIsoAux); }; 
        SystemConfig.getInstance().actualLanguage = GetLanguage(languageAppIsoAux);
        setLanguageMobile(fileName + SystemConfig.getInstance().actualLanguage.iso, "Language");
    }

    /// <summary>
    /// The fileName parameter hides the field and already includes the iso code. The language
    /// parameter is the element under the XML root whose children hold the entries.
    /// </summary>
    private void setLanguageMobile(string fileName, string language)
    {
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("setLanguageMobile " + language + " " + fileName); }; 
        actualLanguage = language;
        string path = Path.Combine(Application.persistentDataPath, fileName + ".xml");
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("LoadLanguage " + fileName + " " + path); }; 
        // A first load copies the bundled asset into persistent storage, so later loads and
        // downloads use that path.
        if (!File.Exists(path))
        {
            TextAsset ve = Resources.Load("Languages/" + fileName, typeof(TextAsset)) as TextAsset;
            File.WriteAllText(path, ve.text);
        }

        // Parsing runs through ThreadController. The worker returns null and the completion
        // delegate is empty, so nothing comes back to the main thread. getText sees the new table
        // only once Strings is assigned.
        ThreadController.getInstance().ExecuteThread(delegate
        {
            StreamReader streamReader = new StreamReader(path);

            string streamString = streamReader.ReadToEnd();
            streamReader.Close();

            //read XML
            XmlDocument loadDoc = new XmlDocument();
            loadDoc.LoadXml(streamString);

            // Filled apart and then set, as a language change starts two of these loads at once.
            Hashtable strings = new Hashtable();
            defaultStrings = new Hashtable();
            // Takes the first child element of the root with this name; each of its child elements
            // becomes one entry keyed by its name attribute.
            XmlElement languages = loadDoc.DocumentElement[language];
            if (languages != null)
            {
                foreach (XmlElement entry in languages)
                {
                    // Hashtable.Add throws on a repeated name attribute, which ends this load
                    // before Strings is set. Literal backslash-n sequences become real line
                    // breaks.
                    strings.Add(entry.GetAttribute("name"), entry.InnerText.Replace("\\n", "\n"));
                }
            }
            else
            {
                Debug.LogError("The specified language does not exist: " + language);
            }
            Strings = strings;

            return null;
        }, delegate(List<System.Object> resultThread) { });
    }

    private void CheckVersion(ConfigLanguage language)
    {
        // GetInt gives 0 when the key is absent, so 0 means no file has been recorded for this
        // language yet.
        actualVersionTranslationGame = PlayerPrefs.GetInt("versionTranslationGame" + language.iso);
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("CheckVersion " + language.name + " " + language.version + " " + actualVersionTranslationGame); }; 
        // With a recorded 0, all bundled files are restored. If recorded 1 and offered 3, the file
        // is downloaded; if recorded 3 and offered 3, the existing file is loaded.
        if (actualVersionTranslationGame == 0)
        {
            RestoreAllLanguageDefauts();
        }
        else
        {
            if (actualVersionTranslationGame < language.version)
            {
                UpdateLanguageData(language, language.version);
            }
            else
            {
                FinihsLoadLanguage();
            }
        }     
    }

    /// <summary>
    /// Common end of every path. It loads the current language's file, saves player data except in
    /// GameCenter builds, and reports false with the stored operation number.
    /// </summary>
    private void FinihsLoadLanguage()
    {
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("FinihsLoadLanguage " + SystemConfig.getInstance().actualLanguage.iso + " " + fileName + " " + SystemConfig.getInstance().actualLanguage.name); }; 
        setLanguageMobile(fileName + SystemConfig.getInstance().actualLanguage.iso, "Language");
        if (SystemConfig.getInstance().modeCompile != SystemConfig.ModeCompile.GameCenter)
        {
            PlayerController.getInstance().SaveGamePPD();
        }
        if (ltInterface != null)
        {
            ltInterface.FinishLoadLT(false, actualOperation);
        }
    }

    /// <summary>
    /// In developer mode the base URL field is overwritten, so this download and every later one
    /// use the developer server.
    /// </summary>
    private void UpdateLanguageData(ConfigLanguage language, int newVersion)
    {
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("UpdateLanguageData " + language + " " + newVersion); }; 
        if (SystemConfig.getInstance().ModeDeveloper)
        {
            urlTranslations = "http://translations-dev.example/uploads/translation/";
        }
        // The download writes straight over the persistent file that setLanguageMobile later
        // reads.
        string path = Path.Combine(Application.persistentDataPath, fileName + language.iso + ".xml");
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("UpdateLanguageDatasss " + path + " " + urlTranslations + fileName + language.iso + ".xml"); }; 
        // Flags are reset before the request, so Update waits for this download's completion
        // callback.
        completeDownload = false;
        startDowload = true;
        using (var wc = new WebClient())
        {
            wc.DownloadProgressChanged += wc_DownloadProgressChanged;
            wc.DownloadFileCompleted += wc_DownloadComplete;
            wc.DownloadFileAsync(new System.Uri(urlTranslations + fileName + language.iso + ".xml"), path);
        }               
        // Only the in-memory field changes here; PlayerPrefs records the version in Update after a
        // successful download.
        actualVersionTranslationGame = newVersion;
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("UpdateLanguageDatas YA==???? "); }; 
    }


    // Update is called once per frame
    void Update()
    {
        // Completion is handled here on the main thread, where PlayerPrefs, file access and the
        // LTInterface callback run.
        if (startDowload)
        {
            if (completeDownload)
            {
                completeDownload = false;
                startDowload = false;
                // A failed download is not saved as installed, so it is tried again; the file it
                // emptied goes, and the bundled one is loaded in its place.
                if (!errorDownload)
                {
                    // Records the version of the language current at completion time, read again
                    // from SystemConfig.
                    SaveVersion(SystemConfig.getInstance().actualLanguage);
                }
                else
                {
                    File.Delete(Path.Combine(Application.persistentDataPath, fileName + SystemConfig.getInstance().actualLanguage.iso + ".xml"));
                }
                // After a failed download the file is gone, so setLanguageMobile copies the
                // bundled asset again before parsing.
                FinihsLoadLanguage();
            }          
        }     
    }


    /// <summary>
    /// Progress is only logged.
    /// </summary>
    private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("Descargando... " + e.ProgressPercentage); }; 
    }

    private void wc_DownloadComplete(object sender, System.ComponentModel.AsyncCompletedEventArgs args)
    {
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("Completado la descarga del fihero... "); }; 
        if (args.Cancelled)
        {
            if (SystemConfig.getInstance().ModeDebug) { Debug.Log("Download has been canceled."); }; 
        }
        else
        {
            if (SystemConfig.getInstance().ModeDebug) { Debug.Log("Download completed!"); }; 
        }
      
        // Cancellation and errors both count as failure. This is set before completeDownload, so
        // Update reads a matching result.
        errorDownload = args.Cancelled || args.Error != null;
        completeDownload = true;
    }

    private void SaveVersion(ConfigLanguage languageAux)
    {
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("SaveVersion "); }; 
        // PlayerPrefs.Save writes the version to disk at once, so a restart does not repeat the
        // download.
        PlayerPrefs.SetInt("versionTranslationGame" + languageAux.iso, languageAux.version);       
        PlayerPrefs.Save();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// For a known iso code only order and version are replaced and the name is kept; unknown codes
    /// are added whole. A code repeated in the input is added first, then updated.
    /// </summary>
    public void UpdateListLanguages(List<ConfigLanguage> listLanguagesAux)
    {       
        foreach(ConfigLanguage languageAux in listLanguagesAux)
        {
            if (listLanguages.ContainsKey(languageAux.iso))
            {
                ConfigLanguage languageConfigAux = listLanguages[languageAux.iso];
                languageConfigAux.order = languageAux.order;
                languageConfigAux.version = languageAux.version;
                // Only the version offered changes; the installed one is saved by its download.
                listLanguages[languageAux.iso] = languageConfigAux;
            }
            else
            {                
                listLanguages.Add(languageAux.iso, languageAux);
            }            
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Runs the first time a language is checked. It overwrites the persistent copy of every listed
    /// language that has a bundled asset and records version 1 for each.
    /// </summary>
    private void RestoreAllLanguageDefauts()
    {
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("RestoreAllLanguageDefauts "); }; 
        foreach (KeyValuePair<string, ConfigLanguage> languageConfigAux in listLanguages)
        {        
            // A bundled file is the version Awake lists (1), whatever version is offered now; a
            // language the server added has no bundled file and stays to be downloaded.
            if (CopyLanguageDefault(fileName + languageConfigAux.Value.iso))
            {
                ConfigLanguage bundledLanguage = languageConfigAux.Value;
                bundledLanguage.version = 1;
                SaveVersion(bundledLanguage);
            }
        }
        // If the server offers es_ES at version 2, the restored file is recorded as 1, and 1 < 2
        // starts a download. A server-added language has no record (0), so any positive offered
        // version downloads too.
        ConfigLanguage language = SystemConfig.getInstance().actualLanguage;
        if (PlayerPrefs.GetInt("versionTranslationGame" + language.iso) < language.version)
        {
            UpdateLanguageData(language, language.version);
        }
        else
        {
            FinihsLoadLanguage();
        }
    }

    /// <summary>
    /// Returns false, writing nothing, when no bundled asset exists under that name.
    /// </summary>
    private bool CopyLanguageDefault(string fileName)
    {
        if (SystemConfig.getInstance().ModeDebug) { Debug.Log("CopyLanguageDefault " + fileName); }; 
        string path = Path.Combine(Application.persistentDataPath, fileName + ".xml");  
        TextAsset ve = Resources.Load("Languages/" + fileName, typeof(TextAsset)) as TextAsset;        
        if (ve == null)
        {
            return false;
        }
        File.WriteAllText(path, ve.text);   
        return true;
    }

    /// <summary>
    /// Development check. It uses the bundled Spanish file as the reference and logs each of its
    /// keys missing from the bundled English and Portuguese files, plus a count. Extra keys in
    /// those files are not reported, and persistent copies are not read.
    /// </summary>
    public void CheckAllLanguagesLabels()
    {
        TextAsset ve = Resources.Load("Languages/language_es_ES", typeof(TextAsset)) as TextAsset;        
       
        XmlDocument loadDoc = new XmlDocument();
        loadDoc.LoadXml(ve.text); 

        Hashtable stringsDefault = new Hashtable();

        XmlElement languages = loadDoc.DocumentElement["Language"];
        if (languages != null)
        {
            foreach (XmlElement entry in languages)
            {
                stringsDefault.Add(entry.GetAttribute("name"), entry.InnerText.Replace("\\n", "\n"));
            }
        }

        // Keys are labels used only in the log output; values are Resources paths.
        Dictionary<string, string> languageAux = new Dictionary<string, string>
        {
            {"English", "Languages/language_en_EN"},
            {"Portuguese", "Languages/language_pt_BR"}
        };       

        string languageAuxKEY = string.Empty;
        Hashtable stringsCheck;
        foreach (KeyValuePair<string, string> _language in languageAux)
        {
            ve = Resources.Load(_language.Value, typeof(TextAsset)) as TextAsset;
            loadDoc = new XmlDocument();
            loadDoc.LoadXml(ve.text);
            languageAuxKEY = _language.Key;
            Hashtable stringsActual = new Hashtable();
            languages = loadDoc.DocumentElement["Language"];           
            Debug.Log("<b><color=green> LANGUAGE " + languageAuxKEY + "</color></b>");
            stringsCheck = new Hashtable();
            if (languages != null)
            {
                foreach (XmlElement entry in languages)
                {
                    stringsCheck.Add(entry.GetAttribute("name"), entry.InnerText.Replace("\\n", "\n"));
                }
            }
            // Counts this file's missing reference keys; it restarts at 0 for each language.
            int _incorrect = 0;
            foreach (DictionaryEntry kvp in stringsDefault)
            {
                if (!stringsCheck.Contains(kvp.Key.ToString()))
                {
                    Debug.LogWarning("   <b><color=red>'" + kvp.Key.ToString() + "'</color></b>");
                    _incorrect++;
                }
            }
            if (_incorrect > 0)
            {
                Debug.LogWarning("  <b><color=yellow>" + _incorrect + " keys no registradas en " + languageAuxKEY + "</color></b>");
            }
            else
            {
                Debug.LogWarning("  <b><color=green>" + languageAuxKEY + " OK</color></b>");
            }

        }

    }

    /// <summary>
    /// Gets the text with the specified key.
    /// </summary>
    /// <param name="name">The label to retrieve.</param>
    /// <returns>The string in the currently loaded language.</returns>
    public string getText(string name)
    {
        // Returns an empty string before any load finishes, and for a key found in neither table.
        if (Strings != null)
        {
            if (!Strings.ContainsKey(name))
            {
                Debug.Log("<color=red>The specified string does not exist in " + actualLanguage + ": " + name + "</color>");
                if (defaultStrings.ContainsKey(name))
                {
                    return (string)defaultStrings[name];
                }

                return string.Empty;
            }
            return (string)Strings[name];
        }
        return string.Empty;
    }    

    /// <summary>
    /// Maps Unity's SystemLanguage to codes shaped like the iso keys. Unknown and any language
    /// without a case yield en_EN. Of these codes, only en_EN, es_ES and pt_BR match the seeded
    /// entries.
    /// </summary>
    public static string GetLetterISOCodeFromSystemLanguage(SystemLanguage lang)
    {
        string languageISO = "en_EN";
        switch (lang)
        {
            case SystemLanguage.Afrikaans:
                languageISO = "af_AF";
                break;
            case SystemLanguage.Arabic:
                languageISO = "ar_AR";
                break;
            case SystemLanguage.Basque:
                languageISO = "eu_EU";
                break;
            case SystemLanguage.Belarusian:
                languageISO = "by_BY";
                break;
            case SystemLanguage.Bulgarian:
                languageISO = "bg_BG";
                break;
            case SystemLanguage.Catalan:
                languageISO = "ca_CA";
                break;
            case SystemLanguage.Chinese:
                languageISO = "zh_ZH";
                break;
            case SystemLanguage.Czech:
                languageISO = "cs_CS";
                break;
            case SystemLanguage.Danish:
                languageISO = "da_DA";
                break;
            case SystemLanguage.Dutch:
                languageISO = "nl_NL";
                break;
            case SystemLanguage.English:
                languageISO = "en_EN";
                break;
            case SystemLanguage.Estonian:
                languageISO = "et_ET";
                break;
            case SystemLanguage.Faroese:
                languageISO = "fo_FO";
                break;
            case SystemLanguage.Finnish:
                languageISO = "fi_FI";
                break;
            case SystemLanguage.French:
                languageISO = "fr_FR";
                break;
            case SystemLanguage.German:
                languageISO = "de_DE";
                break;
            case SystemLanguage.Greek:
                languageISO = "el_EL";
                break;
            case SystemLanguage.Hebrew:
                languageISO = "iw_IW";
                break;
            case SystemLanguage.Hungarian:
                languageISO = "hu_HU";
                break;
            case SystemLanguage.Icelandic:
                languageISO = "is_IS";
                break;
            case SystemLanguage.Indonesian:
                languageISO = "in_IN";
                break;
            case SystemLanguage.Italian:
                languageISO = "it_IT";
                break;
            case SystemLanguage.Japanese:
                languageISO = "ja_JA";
                break;
            case SystemLanguage.Korean:
                languageISO = "ko_KO";
                break;
            case SystemLanguage.Latvian:
                languageISO = "lv_LV";
                break;
            case SystemLanguage.Lithuanian:
                languageISO = "lt_LT";
                break;
            case SystemLanguage.Norwegian:
                languageISO = "no_NO";
                break;
            case SystemLanguage.Polish:
                languageISO = "pl_PL";
                break;
            case SystemLanguage.Portuguese:
                // Portuguese maps to pt_BR, matching the bundled Brazilian Portuguese entry.
                languageISO = "pt_BR";
                break;
            case SystemLanguage.Romanian:
                languageISO = "ro_RO";
                break;
            case SystemLanguage.Russian:
                languageISO = "ru_RU";
                break;
            case SystemLanguage.SerboCroatian:
                languageISO = "sh_SH";
                break;
            case SystemLanguage.Slovak:
                languageISO = "sk_SK";
                break;
            case SystemLanguage.Slovenian:
                languageISO = "sl_SL";
                break;
            case SystemLanguage.Spanish:
                languageISO = "es_ES";
                break;
            case SystemLanguage.Swedish:
                languageISO = "sv_SV";
                break;
            case SystemLanguage.Thai:
                languageISO = "th_TH";
                break;
            case SystemLanguage.Turkish:
                languageISO = "tr_TR";
                break;
            case SystemLanguage.Ukrainian:
                languageISO = "uk_UK";
                break;
            case SystemLanguage.Unknown:
                languageISO = "en_EN";
                break;
            case SystemLanguage.Vietnamese:
                languageISO = "vi_VI";
                break;
            default:
                break;
        }

        return languageISO;
    }

    /// <summary>
    /// Returns the exact match if there is one, otherwise the first entry with order 0 in
    /// dictionary order, otherwise the first entry. A null code skips the order-0 search and goes
    /// straight to the first entry. First throws if the list is empty.
    /// </summary>
    public ConfigLanguage GetLanguage(string iso)
    {
        if(iso != null)
        {
            if (listLanguages.ContainsKey(iso))
            {
                return listLanguages[iso];
            }
            //Aqui elegimos el primero donde la orden sea 0
            foreach(KeyValuePair<string, ConfigLanguage> languageAux in listLanguages)
            {
                ConfigLanguage configAux = languageAux.Value;
                if(configAux.order == 0)
                {
                    return languageAux.Value;
                }
            }
            //Si no existe elegimos el primero simplemente
            return listLanguages.Values.ToList().First();
        }
        //Si no existe elegimos el primero simplemente
        return listLanguages.Values.ToList().First();
    }
    #endregion
}
