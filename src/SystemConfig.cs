/*
 * Holds process-wide build and runtime settings in one lazily created instance: target store or
 * operator, compile mode, languages, sound toggles and developer flags. The developer flag
 * switches server and bundle URLs between production and development hosts, and the store plus
 * compile mode decide whether ads show. It also reads and writes a freemium settings text asset
 * and rewrites the app name in an Android strings resource, both through paths under Assets.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class SystemConfig
{
    /// <summary>
    /// Store or operator the build targets; values are explicit and 16 is skipped, so the numbers
    /// are not a contiguous range.
    /// </summary>
    public enum CompilarPlataforma
    {
        None = 0,
        GooglePlay = 1,
        Movistar = 2,
        GamesDrop = 3,
        Amazon = 4,
        AppleStore = 5,
        Orange = 6,
        SamsungApps = 7,
        WindowsPhoneStore = 8,
        OtherOperator = 9,
        Naranya = 10,
        PC = 11,
        Claro = 12,
        ClaroKids = 13,
        WebGl = 14,
        Mac = 15,
        Linux = 17,
        MovistarLatm = 18,
        Tigo = 19,
        Alcatel = 20,
        Vodafone = 21,
        Galrotro = 22,
        CybenoLatm = 23
    }

	/// <summary>
	/// Production and development roots for the server and for asset bundles, chosen by
	/// modeDeveloper in UrlServer and UrlAssetBundles.
	/// </summary>
	public readonly string _urlPro = "https://platform.example/";
    public readonly string _urlDev = "http://platform-dev.example/";
    public readonly string _urlAssetBundlesPro = "http://platform.example/uploads/AssetBundles/";
    public readonly string _urlAssetBundlesDev = "http://platform-dev.example/uploads/AssetBundles/";
    
    private static SystemConfig instance;
    /// <summary>
    /// Build target read by GetPlatform and ShowAds; changing it alters the platform string and the
    /// ad rules.
    /// </summary>
    public CompilarPlataforma TipoCompilarPlataforma = CompilarPlataforma.SamsungApps;

    private bool forceSilence;

    /// <summary>
    /// Kind of game package being built; ShowAds depends on it, and GamesPPD never shows ads.
    /// </summary>
    public enum ModeCompile
    {
        GameCenter = 1,
        GamesPPD = 2,
        Freemium = 3
    }

    private bool disableTouchOnGUI;
    private bool modeDebug;
    private bool modeDebugSound;
    private bool modeDeveloper;
    private bool modeDeveloperLevels;
    private bool modeUnlimitedLives;
    private bool loadBundlesLocal;
    private string urlLoadLocalBundles = string.Empty;

    public List<LTController.ConfigLanguage> listLanguages = new List<LTController.ConfigLanguage>();
    public LTController.ConfigLanguage actualLanguage;
    public string version = "1.62";
    public ModeCompile modeCompile = ModeCompile.Freemium;
    public GamesManager.Cursos courseSelectedPPD = GamesManager.Cursos.Primaria4;
    public GamesManager.Asignaturas subjectSelectedPPD = GamesManager.Asignaturas.Matematicas;
    private bool soundFXActivos = true;
    private bool musicaActiva = true;

    /// <summary>
    /// Creates the instance on first call; it is a plain class, not a component, so no scene object
    /// is needed.
    /// </summary>
    public static SystemConfig getInstance()
    {
        if (instance == null)
        {
            instance = new SystemConfig();
        }
        return instance;
    }

    /// <summary>
    /// Maps the build target to a lowercase identifier. Targets without a branch, such as PC,
    /// WebGl, Mac, Linux and OtherOperator, fall through to "unknow".
    /// </summary>
    public string GetPlatform()
    {
        if (TipoCompilarPlataforma == CompilarPlataforma.Amazon)
            return "amazon";

        if (TipoCompilarPlataforma == CompilarPlataforma.GooglePlay)
            return "googleplay";

		if (TipoCompilarPlataforma == CompilarPlataforma.SamsungApps)
			return "samsungapps";

        if (TipoCompilarPlataforma == CompilarPlataforma.Naranya)
            return "naranya";

        if (TipoCompilarPlataforma == CompilarPlataforma.Claro)
            return "claro";

        if (TipoCompilarPlataforma == CompilarPlataforma.Tigo)
            return "tigo";

        if (TipoCompilarPlataforma == CompilarPlataforma.Alcatel)
            return "alcatel";

        if (TipoCompilarPlataforma == CompilarPlataforma.ClaroKids)
            return "clarokids";
        
        if (TipoCompilarPlataforma == CompilarPlataforma.AppleStore)
            return "applestore";
        
        if (TipoCompilarPlataforma == CompilarPlataforma.Movistar)
            return "movistar";
        
        if (TipoCompilarPlataforma == CompilarPlataforma.Orange)
            return "orange";

        if (TipoCompilarPlataforma == CompilarPlataforma.Vodafone)
            return "vodafone";

        if (TipoCompilarPlataforma == CompilarPlataforma.MovistarLatm)
            return "movistarlatm";


        return "unknow";
    }

    /// <summary>
    /// Prints only while debug mode is on, read from the shared instance rather than from this
    /// object.
    /// </summary>
    public void Log(string value)
    {
        if (SystemConfig.getInstance().ModeDebug)
        {
            Debug.Log(value);
        }
    }

    public bool DebugSound()
    {
        return modeDebug && modeDebugSound;
    }

    public string UrlAssetBundles
    {
        get
        {
            if (modeDeveloper)
            {
                return _urlAssetBundlesDev;
            }
            return _urlAssetBundlesPro;
        }
    }

	/// <summary>
	/// Uses the same developer switch as UrlAssetBundles, so server and bundles come from the same
	/// kind of host.
	/// </summary>
	public string UrlServer
    {
        get
        {
            if (modeDeveloper)
            {
                return _urlDev;
            }
			return _urlPro;
        }
    }

    public bool ModeDeveloperLevels
    {
        get
        {
            return modeDeveloperLevels;
        }
    }

    /// <summary>
    /// Setting it redirects UrlServer and UrlAssetBundles on their next read, since both check it
    /// each time.
    /// </summary>
    public bool ModeDeveloper
    {
        get
        {
            return modeDeveloper;
        }
        set
        {
            modeDeveloper = value;
        }
    }

    public bool ModeDebug
    {
        get
        {
            return modeDebug;
        }
    }

    public bool LoadBundlesLocal
    {
        get
        {
            return loadBundlesLocal;
        }
        set
        {
            loadBundlesLocal = value;
        }
    }

    public string UrlLoadLocalBundles
    {
        get
        {
            return urlLoadLocalBundles;
        }
        set
        {
            urlLoadLocalBundles = value;
        }
    }

    public bool DisableTouchOnGUI
    {
        get
        {
            return disableTouchOnGUI;
        }
        set
        {
            disableTouchOnGUI = value;
        }
    }

    public bool SoundFXActivos
    {
        get
        {
            return soundFXActivos;
        }
        set
        {
            soundFXActivos = value;
        }
    }

    public bool ForceSilence
    {
        get
        {
            return forceSilence;
        }
        set
        {
            forceSilence = value;
        }
    }

    public bool MusicaActiva
    {
        get
        {
            return musicaActiva;
        }
        set
        {
            musicaActiva = value;
        }
    }

    public bool ModeUnlimitedLives
    {
        get
        {
            return modeUnlimitedLives;
        }
    }

    /// <summary>
    /// Decides ad display from compile mode, store and trial state. Example: GameCenter on a store
    /// outside the four listed operators shows ads only when the player's current item is a trial;
    /// Freemium always shows; GamesPPD never does.
    /// </summary>
    public bool ShowAds()
    {
        if (modeCompile == ModeCompile.Freemium)//estas compilando el paquete de los juegos freemium
        {
            return true;
        }
        else if (modeCompile == ModeCompile.GameCenter)
        {
            if (TipoCompilarPlataforma == CompilarPlataforma.Orange || TipoCompilarPlataforma == CompilarPlataforma.Movistar
                || TipoCompilarPlataforma == CompilarPlataforma.Vodafone || TipoCompilarPlataforma == CompilarPlataforma.MovistarLatm)
            {
                return false;
            }
            else
            {
                // Each link is checked for null before Trial is read, so a missing data system or
                // current item yields no ads.
                if (PlayerController.getInstance().dataSystem != null && PlayerController.getInstance().dataSystem._enanoActual != null && PlayerController.getInstance().dataSystem._enanoActual.Trial)//se esta en el tesito
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Overwrites the text file under Assets/Resources that LoadSettingsGameFreemium reads back;
    /// the path is relative to the process working directory.
    /// </summary>
    public void SaveSettingsGameFreemium(string data)
    {
        string file = Path.Combine("Assets/Resources/DataGames/", "settingsFreemium.txt");
        StreamWriter writer = new StreamWriter(file);
        writer.WriteLine(data);
        writer.Flush();
        writer.Close();
    }

    public string LoadSettingsGameFreemium()
    {
        // Resources paths leave out the Resources folder and the file extension, so this names the
        // file SaveSettingsGameFreemium writes.
        TextAsset textSettings = (TextAsset)Resources.Load("DataGames/settingsFreemium", typeof(TextAsset));
        return textSettings.text;
    }

    //this function change the name for the current app
    public void ChangeNameApp(string nameApp,string folder)
    {
        // The third line of strings.xml (index 2) is taken to hold the app_name entry; the file
        // needs at least three lines.
        int lineNumber = 3;

        string[] arrLine = System.IO.File.ReadAllLines("Assets/Plugins/Android/res/"+folder+"/strings.xml");
        // A non-empty name replaces the whole line, e.g. "Quiz" gives <string
        // name="app_name">Quiz</string>; an empty name blanks the line, removing the entry.
        if (!nameApp.Equals(string.Empty))
            arrLine[lineNumber - 1] = "<string name=\"app_name\">" + nameApp + "</string>";
        else
            arrLine[lineNumber - 1] = string.Empty;//linea a limpiar
        // Writes every line back to the same file, so folder selects which resource variant is
        // renamed.
        System.IO.File.WriteAllLines("Assets/Plugins/Android/res/" + folder + "/strings.xml", arrLine);
    }
}
