/*
 * Converts JSON trees from the Boomlagoon library into the game's model objects (profiles,
 * messages, battles, rankings, games, languages, achievements and question sets). It also writes
 * some results straight into shared state: ParserGetUserInfo fills a DataSystem and updates
 * SystemConfig and LTController rather than returning anything. Most string fields go through the
 * private ConvertToString unescaping, often twice, and then have backslashes and double quotes
 * stripped. Several parsers depend on other singletons being ready first. Achievement parsing only
 * resolves a game name when GamesManager already holds its games, and battle messages take the
 * current player from PlayerController's data. ParserGetCurrentBattles reuses ParserResultBattle
 * for each entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;
using System.Text.RegularExpressions;
using System.Globalization;


/// <summary>
/// Parsea json.
/// </summary>
public class JsonParserCustom
{
    /// <summary>
    /// Shared instance handed out by getInstance; it stays null until the first call.
    /// </summary>
    private static JsonParserCustom instance;

    /// <summary>
    /// Iniciamos jsonCustom.
    /// </summary>
    public JsonParserCustom()
    {

    }

    /// <summary>
    /// Funció singleton.
    /// </summary>
    /// <returns>retorna instancia</returns>
    public static JsonParserCustom getInstance()
    {
        // Lazy creation: the first call builds the instance and every later call returns that same
        // object. The public constructor still lets callers make separate instances.
        if (instance == null)
        {
            instance = new JsonParserCustom();
        }
        return instance;
    }

    /// <summary>
    /// Retorna la informació del jugador
    /// </summary>
    /// <param name="userInfo">Object Json</param>
    /// <param name="dataSytem">Dataprovede userInfo</param>
    public void ParserGetUserInfo(JSONObject userInfo, DataSystem dataSytem)
    {
        // The raw JSON is logged only when debug mode is on in SystemConfig.
        if (SystemConfig.getInstance().ModeDebug)
        {
            Debug.Log(userInfo);
        }
        // Each "versionPlataformas" entry carries bundle version numbers for one course. The first
        // character of its "curso" string picks which of the six DataSystem fields gets the
        // version. For example, curso "3A" gives "3", which fills bundleVersionThirdServer.
        if (userInfo.GetValue("versionPlataformas") != null)
        {
            JSONArray jsonArrayVersiones = userInfo.GetArray("versionPlataformas");

            // Entries are handled in array order, so if two entries start with the same digit, the
            // later one overwrites the earlier one's value.
            for (int i = 0; i < jsonArrayVersiones.Length; i++)
            {

                JSONObject jsonVersionByCourse = jsonArrayVersiones[i].Obj;

                // An entry without "curso" is skipped. An entry whose first character is not 1 to
                // 6 matches none of the checks below and changes nothing.
                if (jsonVersionByCourse.GetValue("curso") != null)
                {
                    if (jsonVersionByCourse.GetString("curso").Substring(0, 1).Equals("1"))
                    {
                        // JsonParserSystemBundles chooses the android, ios or wp8 number for the
                        // running platform, or -1 for any other platform.
                        dataSytem.bundleVersionPrimaryServer = JsonParserSystemBundles(jsonVersionByCourse);
                    }

                    if (jsonVersionByCourse.GetString("curso").Substring(0, 1).Equals("2"))
                    {
                        dataSytem.bundleVersionSecondaryServer = JsonParserSystemBundles(jsonVersionByCourse);
                    }

                    if (jsonVersionByCourse.GetString("curso").Substring(0, 1).Equals("3"))
                    {
                        dataSytem.bundleVersionThirdServer = JsonParserSystemBundles(jsonVersionByCourse);
                    }

                    if (jsonVersionByCourse.GetString("curso").Substring(0, 1).Equals("4"))
                    {
                        dataSytem.bundleVersionFourthServer = JsonParserSystemBundles(jsonVersionByCourse);
                    }

                    if (jsonVersionByCourse.GetString("curso").Substring(0, 1).Equals("5"))
                    {
                        dataSytem.bundleVersionFifthServer = JsonParserSystemBundles(jsonVersionByCourse);
                    }

                    if (jsonVersionByCourse.GetString("curso").Substring(0, 1).Equals("6"))
                    {
                        dataSytem.bundleVersionSixthServer = JsonParserSystemBundles(jsonVersionByCourse);
                    }
                }

            }
        }

        //LTController Languages actualizacion
        if (userInfo.GetValue("config") != null)
        {
            // Each "config" object may hold version numbers under keys of the form "lang_" plus an
            // iso code. Only languages already present in LTController's listLanguages can be
            // updated here. Keys for unknown isos are ignored.
            JSONArray jsonArrayconfig = userInfo.GetArray("config");

            for (int i = 0; i < jsonArrayconfig.Length; i++)
            {

                JSONObject jsonConfig = jsonArrayconfig[i].Obj;
                // The scan stops at the first language whose key is present, so each config object
                // updates at most one language. If one object holds keys for two languages, only
                // the first one met in the dictionary's order is applied.
                foreach (var element in LTController.getInstance().listLanguages)
                {
                    if (jsonConfig.GetValue("lang_" + element.Value.iso) != null)
                    {
                        // The entry is copied out, changed and stored back under its iso key. This
                        // keeps the change in the list even when ConfigLanguage is a value type.
                        LTController.ConfigLanguage lang = element.Value;
                        // The JSON number is converted with Convert.ToInt32, which rounds a
                        // fractional value rather than truncating it.
                        lang.version = Convert.ToInt32(jsonConfig.GetNumber("lang_" + element.Value.iso));
                        LTController.getInstance().listLanguages[element.Value.iso] = lang;
                        break;
                    }
                }
            }

        }

        if (userInfo.GetValue("language") != null)
        {
            // The server's language code is turned into the current language through
            // LTController.GetLanguage.
            SystemConfig.getInstance().actualLanguage = LTController.getInstance().GetLanguage(userInfo.GetString("language"));
        }

        // The presence of an "enanos" array is what separates a manager account, which has several
        // child profiles, from a single student login handled in the else branch.
        if (userInfo.GetValue("enanos") != null)
        {
            dataSytem.loginUserManager = true;
            // Unlike the other fields, "nombre" is also checked for a null string before it is
            // unescaped.
            if (userInfo.GetValue("nombre") != null && userInfo.GetString("nombre") != null)
            {
                // The name goes through ConvertToString twice, so doubly escaped text is decoded
                // fully. Any backslashes and double quotes still left are then removed.
                dataSytem.userManager.FirstName = ConvertToString(ConvertToString(userInfo.GetString("nombre"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
            }

            if (userInfo.GetValue("apellido1") != null)
            {
                dataSytem.userManager.SurName = ConvertToString(ConvertToString(userInfo.GetString("apellido1"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
            }

            if (userInfo.GetValue("expiredatesubscription") != null)
            {
                dataSytem.userManager.ExpireDateSubscription = userInfo.GetString("expiredatesubscription").ToString();
            }

            if (userInfo.GetValue("suscripcion") != null)
            {
                // Subscription and trial flags are stored on the account here. Every profile
                // parsed below is then given these values.
                dataSytem.userManager.IsSubscription = userInfo.GetBoolean("suscripcion");
            }

            if (userInfo.GetValue("trial") != null)
            {
                dataSytem.userManager.IsTrial = userInfo.GetBoolean("trial");
            }
            if (userInfo.GetValue("idSuscription") != null)
            {
                dataSytem.userManager.IdSubscriptionNaranya = userInfo.GetString("idSuscription");
            }
            if (userInfo.GetValue("telefono") != null)
            {
                dataSytem.userManager.Mobile = userInfo.GetString("telefono");
            }

            if (userInfo.GetValue("plataformaSuscripcion") != null)
            {
                // The numeric platform code is rounded to an int and mapped to a subscription
                // platform. Codes 7 to 9 and 12 to 14 are not listed, so they land on the default,
                // Web, just like code 0 or any other unlisted value.
                switch (Convert.ToInt32(userInfo.GetNumber("plataformaSuscripcion")))
                {
                
                    case 0:
                        dataSytem.userManager.subscriptionPlatform =  ObjectUserManager.SubscriptionPlatform.Web;
                        break;
                    case 1:
                        dataSytem.userManager.subscriptionPlatform =  ObjectUserManager.SubscriptionPlatform.Orange;
                        break;
                    case 2:
                        dataSytem.userManager.subscriptionPlatform =  ObjectUserManager.SubscriptionPlatform.Movistar;
                        break;
                    case 3:
                        dataSytem.userManager.subscriptionPlatform =  ObjectUserManager.SubscriptionPlatform.GooglePlay;
                        break;
                    case 4:
                        dataSytem.userManager.subscriptionPlatform =  ObjectUserManager.SubscriptionPlatform.AppleStore;
                        break;
                    case 5:
                        dataSytem.userManager.subscriptionPlatform =  ObjectUserManager.SubscriptionPlatform.Amazon;
                        break;
                    case 6:
                        dataSytem.userManager.subscriptionPlatform = ObjectUserManager.SubscriptionPlatform.SamsungApps;
                        break;
                    case 10:
                        dataSytem.userManager.subscriptionPlatform = ObjectUserManager.SubscriptionPlatform.Naranya;
                        break;
                          case 11:
                        dataSytem.userManager.subscriptionPlatform = ObjectUserManager.SubscriptionPlatform.Claro;
                        break;
                    case 15:
                        dataSytem.userManager.subscriptionPlatform = ObjectUserManager.SubscriptionPlatform.Tigo;
                        break;
                    case 16:
                          dataSytem.userManager.subscriptionPlatform = ObjectUserManager.SubscriptionPlatform.Alcatel;
                        break;
                    default:
                        dataSytem.userManager.subscriptionPlatform =  ObjectUserManager.SubscriptionPlatform.Web;
                        break;
                }
            }

            // The profile list is replaced with a new one on every call, so profiles from an
            // earlier login do not carry over.
            dataSytem.userManager.MyListProfiles = new List<Enano>();
            JSONArray userInfoEnanos = userInfo.GetArray("enanos");
            for (int i = 0; i < userInfoEnanos.Length; i++)
            {
                JSONObject userInfoPerfil = userInfoEnanos[i].Obj;

                Enano profile = new Enano();
                // ParserProfile builds a new Enano from each child object.
                profile = ParserProfile(userInfoPerfil);
                // The account-level flags overwrite whatever "suscripcion" and "trial" values the
                // child object had. If the account JSON lacked those keys, the profiles get
                // whatever userManager already held.
                profile.Suscription = dataSytem.userManager.IsSubscription;
                profile.Trial = dataSytem.userManager.IsTrial;
                dataSytem.userManager.MyListProfiles.Add(profile);
            }

        }
        else
        {
            // Without "enanos" the whole object is read as one student profile and becomes the
            // current player. The manager list is left untouched.
            dataSytem.loginUserManager = false;
            dataSytem._enanoActual = ParserProfile(userInfo);
        }

    }

    /// <summary>
    /// Parsea el perfil del estudiante.
    /// </summary>
    /// <returns>Devuelve el perfil del Enano.</returns>
    /// <param name="userInfo">Info.</param>
    private Enano ParserProfile(JSONObject userInfo)
    {
        // Builds one student profile from a JSON object. Every field is optional apart from the
        // inner game entries. Fields whose keys are missing keep Enano's own defaults.
        Enano profile = new Enano();
        if (SystemConfig.getInstance().ModeDebug)
        {
            Debug.Log("ParserProfile " + userInfo);
        }
        if (userInfo.GetValue("username") != null)
        {
            // The username is not unescaped, only stripped of backslashes and double quotes,
            // unlike the name fields below.
            profile.Username = userInfo.GetString("username").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
        }

        if (userInfo.GetValue("nombre") != null)
        {
            profile.FirstName = ConvertToString(ConvertToString(userInfo.GetString("nombre"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
        }

        if (userInfo.GetValue("apellido1") != null)
        {
            profile.LastName = ConvertToString(ConvertToString(userInfo.GetString("apellido1"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
        }

        if (userInfo.GetValue("edad") != null)
        {
            // The numeric age is truncated toward zero by the cast. For example, 7.9 becomes 7.
            profile.Age = (int)userInfo.GetNumber("edad");
        }

        if (userInfo.GetValue("curso") != null)
        {
            // Only the first character of "curso" is parsed as the course number, so "4B" gives 4.
            // A first character that is not a digit makes int.Parse throw.
            profile.Course = int.Parse(userInfo.GetString("curso").Substring(0, 1));
        }

        if (userInfo.GetValue("avatar") != null)
        {
            profile.Avatarurl = userInfo.GetString("avatar").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
        }

        if (userInfo.GetValue("avatarId") != null)
        {
            profile.Avatarid = (int)userInfo.GetNumber("avatarId");
        }

        if (userInfo.GetValue("avataresDesbloqueados") != null)
        {
            profile.AvataresDesbloqueado = (int)userInfo.GetNumber("avataresDesbloqueados");
        }

        if (userInfo.GetValue("id") != null)
        {
            profile.Id = (int)userInfo.GetNumber("id");
        }

        if (userInfo.GetValue("suscripcion") != null)
        {
            profile.Suscription = userInfo.GetBoolean("suscripcion");
        }

        if (userInfo.GetValue("trial") != null)
        {
            profile.Trial = userInfo.GetBoolean("trial");
        }
        if (userInfo.GetValue("telefono") != null)
        {
            profile.Mobile = userInfo.GetString("telefono");
        }
        

        // Each "juegos" entry becomes an ObjectJuego that is appended to the profile's game list.
        // The same conversion is repeated in ParserListStar.
        if (userInfo.GetValue("juegos") != null)
        {
            JSONArray jsonArrayuserInfoJuegos = userInfo.GetArray("juegos");
            for (int i = 0; i < jsonArrayuserInfoJuegos.Length; i++)
            {

                JSONObject jsonObjectuserInfoJuego = jsonArrayuserInfoJuegos[i].Obj;

                ObjectJuego profileJuego = new ObjectJuego();
                // Inside a game entry, "nombre", "nivel" and "dificultad" are read without
                // presence checks, so each game object is expected to carry all three.
                profileJuego.Configtitle = jsonObjectuserInfoJuego.GetString("nombre");
                profileJuego.Configgamelevel = (int)jsonObjectuserInfoJuego.GetNumber("nivel");
                // The cast binds before the division, so this is integer division. A difficulty of
                // 250 gives 2, 150.7 becomes 150 and then 1, and anything below 100 gives 0.
                profileJuego.ConfiggameDifficulty = (int)jsonObjectuserInfoJuego.GetNumber("dificultad") / 100;
                profileJuego.MyListTypeStars = new List<int>();
                // "niveles" holds one number per level. Each number is truncated to an int and
                // stored in order as that level's star type.
                if (jsonObjectuserInfoJuego.GetValue("niveles") != null)
                {
                    JSONArray jsonarrayuserInfoJuego = jsonObjectuserInfoJuego.GetArray("niveles");

                    if (jsonarrayuserInfoJuego != null)
                    {
                        for (int j = 0; j < jsonarrayuserInfoJuego.Length; j++)
                        {
                            profileJuego.MyListTypeStars.Add((int)jsonarrayuserInfoJuego[j].Number);
                        }
                    }
                }
                profile.myListSystemGames.Add(profileJuego);
            }
        }
        return profile;
    }

    /// <summary>
    /// Parsea el JSON de estrellas, en la clase Enano / Jugador
    /// </summary>
    /// <param name="JSONArrayuserInfoJuegos">Lista de estrellas</param>
    /// <param name="profile">Perfil que le toca parsear</param>
    public void ParserListStar(JSONArray JSONArrayuserInfoJuegos, Enano profile)
    {
        // Replaces the game and star list of an existing profile with the contents of a fresh
        // "juegos"-style array. A null array leaves the profile's list as it was.
        if (SystemConfig.getInstance().ModeDebug)
        {
            Debug.Log("ParserListStar ");
        }
        if (JSONArrayuserInfoJuegos != null)
        {
            // The old list is cleared before refilling, so this call replaces entries rather than
            // merging them. An empty array leaves the profile with no games.
            profile.myListSystemGames.Clear();
            for (int i = 0; i < JSONArrayuserInfoJuegos.Length; i++)
            {

                JSONObject jsonObjectuserInfoJuego = JSONArrayuserInfoJuegos[i].Obj;

                ObjectJuego profileJuego = new ObjectJuego();
                profileJuego.Configtitle = jsonObjectuserInfoJuego.GetString("nombre");
                profileJuego.Configgamelevel = (int)jsonObjectuserInfoJuego.GetNumber("nivel");
                // Integer division after truncation, as in ParserProfile. For example, 320 becomes
                // 3.
                profileJuego.ConfiggameDifficulty = (int)jsonObjectuserInfoJuego.GetNumber("dificultad") / 100;
                profileJuego.MyListTypeStars = new List<int>();
                if (jsonObjectuserInfoJuego.GetValue("niveles") != null)
                {
                    JSONArray jsonarrayuserInfoJuego = jsonObjectuserInfoJuego.GetArray("niveles");

                    if (jsonarrayuserInfoJuego != null)
                    {
                        for (int j = 0; j < jsonarrayuserInfoJuego.Length; j++)
                        {
                            profileJuego.MyListTypeStars.Add((int)jsonarrayuserInfoJuego[j].Number);
                        }
                    }
                }
                profile.myListSystemGames.Add(profileJuego);
            }
        }
    }

    /// <summary>
    /// Jsons the parser system bundles.
    /// </summary>
    /// <returns>The parser system bundles.</returns>
    /// <param name="jsonCourse">Json course.</param>
    private int JsonParserSystemBundles(JSONObject jsonCourse)
    {
        // The result is -1 unless the running platform matches one of the three checks below. Only
        // one check can match, because the platform is a single value.
        int bundleVersionServer = -1;
        // The Windows editor reads the android number, so running in the editor uses the Android
        // bundle version.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            bundleVersionServer = (int)jsonCourse.GetNumber("android");
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            bundleVersionServer = (int)jsonCourse.GetNumber("ios");
        }
        if (Application.platform == RuntimePlatform.WP8Player)
        {
            bundleVersionServer = (int)jsonCourse.GetNumber("wp8");
        }

        return bundleVersionServer;
    }

    /// <summary>
    /// Jsons the parser messages.
    /// </summary>
    /// <returns>The parser messages.</returns>
    /// <param name="jsonArrayMessage">Json messages.</param>
    public List<ObjectMessage> ParserGetListMessages(JSONArray jsonArrayMessage)
    {
        // The result is always a list, and it is empty when the array is null or has no entries.
        List<ObjectMessage> myMessages = new List<ObjectMessage>();
        if (jsonArrayMessage != null)
        {
            for (int i = 0; i < jsonArrayMessage.Length; i++)
            {

                JSONObject myMessage = jsonArrayMessage[i].Obj;

                ObjectMessage message = new ObjectMessage();
                if (myMessage.GetValue("profesor") != null)
                {
                    // For ordinary messages, the "profesor" key holds the sender's name. For
                    // battle challenges it is also used below as the rival's username.
                    message.SenderUserName = ConvertToString(ConvertToString(myMessage.GetString("profesor"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                }
                if (myMessage.GetValue("titulo") != null)
                {
                    message.Title = ConvertToString(ConvertToString(myMessage.GetString("titulo"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                }
                if (myMessage.GetValue("descripcion") != null)
                {
                    // After unescaping and stripping quotes, each '#' in the description becomes a
                    // line break. For example, "Hola#Adios" is shown on two lines.
                    message.Description = ConvertToString(ConvertToString(myMessage.GetString("descripcion"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty).Replace("#", "\n");
                }
                if (myMessage.GetValue("id") != null)
                {
                    message.IdMessage = (int)myMessage.GetNumber("id");
                }
                if (myMessage.GetValue("leido") != null)
                {
                    message.Readed = myMessage.GetBoolean("leido");
                }
                if (myMessage.GetValue("tipo") != null)
                {
                    message.TypeMessage = (int)myMessage.GetNumber("tipo");
                }

                // Type 2 marks a battle challenge, so a battle object is attached. If "tipo" is
                // absent, TypeMessage keeps ObjectMessage's initial value and no battle is built
                // unless that value is 2.
                if (message.TypeMessage == 2)
                {
                    message.Battle = new ObjectBattle();
                    if (myMessage.GetValue("idBattle") != null)
                    {
                        message.Battle.IdBattle = (int)myMessage.GetNumber("idBattle");
                    }
                    if (myMessage.GetValue("juego") != null)
                    {
                        message.Battle.GameSlug = myMessage.GetString("juego");
                    }
                    if (myMessage.GetValue("nivelDificultad") != null)
                    {
                        message.Battle.GameLevel = (int)myMessage.GetNumber("nivelDificultad");
                    }
                    // The challenger side is the current player, read from PlayerController when
                    // the message is parsed. Both share the same Enano object rather than a copy.
                    message.Battle.MasterEnano = PlayerController.getInstance().dataSystem._enanoActual;
                    message.Battle.RivalEnano = new Enano();
                    if (myMessage.GetValue("profesor") != null)
                    {
                        message.Battle.RivalEnano.Username = ConvertToString(ConvertToString(myMessage.GetString("profesor"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                    }
                }
                myMessages.Add(message);
            }
        }

        return myMessages;
    }

    /// <summary>
    /// Builds a challenge notification from a single object. A null input gives back an
    /// ObjectMessage with no Battle. The rival's username comes from "masterUserName", and the
    /// master side is the current player.
    /// </summary>
    public ObjectMessage ParserNotificationChallengerRequest(JSONObject emptyObject)
    {
        ObjectMessage message = new ObjectMessage();

        if (emptyObject != null)
        {
            message.Battle = new ObjectBattle();
            if (emptyObject.GetValue("idBattle") != null)
            {
                message.Battle.IdBattle = (int)emptyObject.GetNumber("idBattle");
            }
            if (emptyObject.GetValue("juego") != null)
            {
                message.Battle.GameSlug = emptyObject.GetString("juego");
            }
            if (emptyObject.GetValue("nivelDificultad") != null)
            {
                message.Battle.GameLevel = (int)emptyObject.GetNumber("nivelDificultad");
            }
            message.Battle.MasterEnano = PlayerController.getInstance().dataSystem._enanoActual;
            message.Battle.RivalEnano = new Enano();
            if (emptyObject.GetValue("masterUserName") != null)
            {
                message.Battle.RivalEnano.Username = ConvertToString(ConvertToString(emptyObject.GetString("masterUserName"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
            }
        }

        return message;
    }

    /// <summary>
    /// Jsons the parser get list ranking.
    /// </summary>
    /// <returns>The parser get list ranking.</returns>
    /// <param name="ranking">Ranking.</param>
    public List<Enano> ParserGetListRanking(JSONArray ranking)
    {
        // The ranking keeps the array's order. Each entry becomes an Enano with its name, score,
        // avatar, school and medals.
        List<Enano> myRanking = new List<Enano>();
        if (ranking != null)
        {
            for (int i = 0; i < ranking.Length; i++)
            {

                JSONObject enanoRank = ranking[i].Obj;

                Enano enano = new Enano();
                if (enanoRank.GetValue("nombre") != null)
                {
                    enano.FirstName = ConvertToString(ConvertToString(enanoRank.GetString("nombre"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                }
                if (enanoRank.GetValue("puntuacion") != null)
                {
                    // The number is formatted as text and parsed again by Convert.ToInt32, so the
                    // score is expected to be a whole number.
                    enano.ScoreTotal = Convert.ToInt32(enanoRank.GetNumber("puntuacion").ToString());
                }
                if (enanoRank.GetValue("avatar") != null)
                {
                    enano.Avatarurl = enanoRank.GetString("avatar").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                }
                if (enanoRank.GetValue("colegio") != null)
                {
                    // The school name is unescaped but, unlike the name fields, its backslashes
                    // and quotes are not stripped.
                    enano.School = ConvertToString(ConvertToString(enanoRank.GetString("colegio")));
                }
                // The "medallas" array is wrapped in a new JSONArray when present; an entry without
                // it gets null here, and the null check below skips it.
                JSONArray jsonArrayListLogos = enanoRank.GetArray("medallas") != null ? new JSONArray(enanoRank.GetArray("medallas")) : null;
                // Each medal becomes an ObjectLogro that is appended to the entry's ListLogros.
                // The same per-medal steps appear in ParserGetListLogros.
                if (jsonArrayListLogos != null)
                {
                    for (int j = 0; j < jsonArrayListLogos.Length; j++)
                    {

                        JSONObject jsonLogro = jsonArrayListLogos[j].Obj;
                        ObjectLogro logro = new ObjectLogro();
                        if (jsonLogro.GetValue("nombre") != null)
                        {
                            logro.Nombre = ConvertToString(ConvertToString(jsonLogro.GetString("nombre"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                        }
                        if (jsonLogro.GetValue("url") != null)
                        {
                            logro.Logrourl = jsonLogro.GetString("url").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                        }
                        if (jsonLogro.GetValue("descripcion") != null)
                        {
                            logro.Descripcion = ConvertToString(ConvertToString(jsonLogro.GetString("descripcion"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                        }
                        if (jsonLogro.GetValue("conseguido") != null)
                        {
                            logro.Conseguido = jsonLogro.GetBoolean("conseguido");
                        }
                        if (jsonLogro.GetValue("juego-slug") != null)
                        {
                            // The medal's "juego-slug" is compared with each known game's
                            // Configtitle in GamesManager. If several games match, the last one
                            // wins. If none match, or the list is still empty, Juego and Slug stay
                            // unset.
                            foreach (ObjectJuego element in GamesManager.getInstance().myListSystemGames)
                            {
                                if (element.Configtitle.Equals(jsonLogro.GetString("juego-slug")))
                                {
                                    logro.Juego = element.Nombre;
                                    logro.Slug = element.Configtitle;
                                }
                            }
                        }
                        enano.ListLogros.Add(logro);
                    }
                }
                myRanking.Add(enano);
            }        
        }
        return myRanking;
    }

    /// <summary>
    /// Jsons the parser get list games.
    /// </summary>
    /// <returns>The parser get list games.</returns>
    /// <param name="jsonGames">Json games.</param>
    public List<ObjectJuego> ParserGetListGames(JSONArray jsonGames)
    {
        // Every entry must have "nombre", "url", "descripcion" and "icono", because none of them
        // is checked before it is read. Each value only has backslashes and double quotes removed,
        // with no unescaping.
        List<ObjectJuego> games = new List<ObjectJuego>();
        if (jsonGames != null)
        {
            for (int i = 0; i < jsonGames.Length; i++)
            {

                JSONObject game = jsonGames[i].Obj;
                ObjectJuego juego = new ObjectJuego();
                juego.Nombre = game.GetString("nombre").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                juego.Juegourl = game.GetString("url").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                juego.Descripcion = game.GetString("descripcion").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                juego.Iconourl = game.GetString("icono").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                games.Add(juego);
            }
        }
        return games;
    }

    /// <summary>
    /// Parsers the get maintenance games.
    /// </summary>
    /// <returns>The get maintenance games.</returns>
    /// <param name="jsonGames">Json games.</param>
    public List<ObjectJuego> ParserGetMaintenanceGames(JSONArray jsonGames)
    {
        List<ObjectJuego> games = new List<ObjectJuego>();
        if (jsonGames != null)
        {
            for (int i = 0; i < jsonGames.Length; i++)
            {

                JSONObject game = jsonGames[i].Obj;
                ObjectJuego juego = new ObjectJuego();
                // Only the name is unescaped. The slug is stored as Configtitle, which is the
                // field that achievement parsing later uses to look games up.
                juego.Nombre = ConvertToString(ConvertToString(game.GetString("nombre"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                juego.Configtitle = game.GetString("slug").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);

                // A game counts as under maintenance when its "maintenance" flag is true or its
                // "activo" flag is false. For example, maintenance false with activo false still
                // gives true.
                juego.IsMaintenance = game.GetBoolean("maintenance") || !game.GetBoolean("activo");

                games.Add(juego);
            }
        }
        return games;
    }

    /// <summary>
    /// Parsers the get languages.
    /// </summary>
    /// <returns>The get languages.</returns>
    /// <param name="jsonLanguages">Json languages.</param>
    public List<LTController.ConfigLanguage> ParserGetLanguages(JSONArray jsonLanguages)
    {
        List<LTController.ConfigLanguage> lang = new List<LTController.ConfigLanguage>();
        if (jsonLanguages != null)
        {
            for (int i = 0; i < jsonLanguages.Length; i++)
            {

                JSONObject idioma = jsonLanguages[i].Obj;
                LTController.ConfigLanguage lenguaje;
                lenguaje = new LTController.ConfigLanguage();
                // Each language gets a display name, which is unescaped and stripped, along with
                // an iso code, a version and a sort order.
                lenguaje.name = ConvertToString(ConvertToString(idioma.GetString("name"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                lenguaje.iso = idioma.GetString("iso").ToString();
                // Version and order are formatted as text and read back with Convert.ToInt32, so
                // both are expected to be whole numbers.
                lenguaje.version = Convert.ToInt32(idioma.GetNumber("version").ToString());
                lenguaje.order = Convert.ToInt32(idioma.GetNumber("order").ToString());
                lang.Add(lenguaje);
            }
        }
        return lang;
    }

    /// <summary>
    /// Jsons the logros.
    /// </summary>
    /// <returns>The logros.</returns>
    /// <param name="jsonLogros">Json logros.</param>
    public List<ObjectLogro> ParserGetListLogros(JSONArray jsonLogros)
    {
        // Builds achievements from a flat array using the same per-field rules as the medals
        // inside ParserGetListRanking, including the GamesManager lookup by slug.
        List<ObjectLogro> logros = new List<ObjectLogro>();
        if (jsonLogros != null)
        {
            for (int i = 0; i < jsonLogros.Length; i++)
            {

                JSONObject jsonLogro = jsonLogros[i].Obj;
                ObjectLogro logro = new ObjectLogro();
                if (jsonLogro.GetValue("nombre") != null)
                {
                    logro.Nombre = ConvertToString(ConvertToString(jsonLogro.GetString("nombre"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                }
                if (jsonLogro.GetValue("url") != null)
                {
                    logro.Logrourl = jsonLogro.GetString("url").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                }
                if (jsonLogro.GetValue("descripcion") != null)
                {
                    logro.Descripcion = ConvertToString(ConvertToString(jsonLogro.GetString("descripcion"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                }
                if (jsonLogro.GetValue("conseguido") != null)
                {
                    logro.Conseguido = jsonLogro.GetBoolean("conseguido");
                }
                if (jsonLogro.GetValue("juego-slug") != null)
                {
                    // The last game whose Configtitle equals the slug supplies Juego and Slug. No
                    // match leaves both unset.
                    foreach (ObjectJuego element in GamesManager.getInstance().myListSystemGames)
                    {
                        if (element.Configtitle.Equals(jsonLogro.GetString("juego-slug")))
                        {
                            logro.Juego = element.Nombre;
                            logro.Slug = element.Configtitle;
                        }
                    }
                }
                logros.Add(logro);
            }
        }
        return logros;
    }

    /// <summary>
    /// Jsons the amigos.
    /// </summary>
    /// <returns>The amigos.</returns>
    /// <param name="friends">Friends.</param>
    public List<Enano> ParserGetListFriends(JSONArray friends)
    {
        // Each friend entry becomes an Enano. Fields whose keys are missing keep Enano's defaults.
        List<Enano> friendsparser = new List<Enano>();
        if (friends != null)
        {
            for (int i = 0; i < friends.Length; i++)
            {

                JSONObject amigo = friends[i].Obj;
                Enano amigoNew = new Enano();
                if (amigo.GetValue("username") != null)
                {
                    amigoNew.Username = ConvertToString(ConvertToString(amigo.GetString("username"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                }
                if (amigo.GetValue("firstName") != null)
                {
                    amigoNew.FirstName = ConvertToString(ConvertToString(amigo.GetString("firstName"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                }
                if (amigo.GetValue("lastName") != null)
                {
                    amigoNew.LastName = ConvertToString(ConvertToString(amigo.GetString("lastName"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                }
                if (amigo.GetValue("url") != null)
                {
                    // Every ".png" is removed from the avatar url, so "avatars/cat.png" is stored
                    // as "avatars/cat". Battle results trim their avatars the same way.
                    amigoNew.Avatarurl = amigo.GetString("url").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty).Replace(".png", string.Empty);
                }
                if (amigo.GetValue("colegio") != null)
                {
                    // The school is unescaped only, without stripping backslashes or quotes.
                    amigoNew.School = ConvertToString(ConvertToString(amigo.GetString("colegio")));
                }
                friendsparser.Add(amigoNew);
            }
        }
        return friendsparser;
    }


    /// <summary>
    /// Updates the battle passed in rather than creating one. Only IdBattle is set, and only when
    /// the key is present, so all other fields keep their values.
    /// </summary>
    public void ParserStartBattle(JSONObject jsonParser, ObjectBattle myBattle)
    {
        if (jsonParser.GetValue("idBattle") != null)
        {
            myBattle.IdBattle = Convert.ToInt32(jsonParser.GetNumber("idBattle").ToString());
        }
    }

    /// <summary>
    /// Builds a battle summary in which every key is optional. Missing counters keep ObjectBattle's
    /// defaults, while MasterEnano and RivalEnano are always new Enano objects even when no player
    /// keys are present.
    /// </summary>
    public ObjectBattle ParserResultBattle(JSONObject jsonParser)
    {
        ObjectBattle myBattle = new ObjectBattle();
        if (jsonParser.GetValue("resultBattle") != null)
        {
            myBattle.ResultBattleWinner = jsonParser.GetBoolean("resultBattle");
            
        }
        if (jsonParser.GetValue("userAnswers") != null)
        {
            myBattle.ResultBattleUserAnswers = Convert.ToInt32(jsonParser.GetNumber("userAnswers").ToString());
        }
        if (jsonParser.GetValue("userAnswersCorrect") != null)
        {
            myBattle.ResultBattleUserAnswersCorrect = Convert.ToInt32(jsonParser.GetNumber("userAnswersCorrect").ToString());
        }
        if (jsonParser.GetValue("userscore") != null)
        {
            myBattle.ResultBattleUserscore = Convert.ToInt32(jsonParser.GetNumber("userscore").ToString());
        }
        if (jsonParser.GetValue("rivalUserAnswers") != null)
        {
            myBattle.ResultBattleRivalUserAnswers = Convert.ToInt32(jsonParser.GetNumber("rivalUserAnswers").ToString());
        }
        if (jsonParser.GetValue("rivalUserAnswersCorrect") != null)
        {
            myBattle.ResultBattleRivalUserAnswersCorrect = Convert.ToInt32(jsonParser.GetNumber("rivalUserAnswersCorrect").ToString());
        }
        if (jsonParser.GetValue("rivalUserscore") != null)
        {
            // Each counter is formatted as text and read back with Convert.ToInt32, so whole
            // numbers are expected.
            myBattle.ResultBattleRivalUserscore = Convert.ToInt32(jsonParser.GetNumber("rivalUserscore").ToString());
            
        }
        if (jsonParser.GetValue("idBattle") != null)
        {
            myBattle.IdBattle = Convert.ToInt32(jsonParser.GetNumber("idBattle").ToString());      
        }

        if (jsonParser.GetValue("timeGame") != null)
        {
            myBattle.TimeGameQuestions = Convert.ToInt32(jsonParser.GetNumber("timeGame").ToString());
        }
        myBattle.MasterEnano = new Enano();
        if (jsonParser.GetValue("masterUserName") != null)
        {
            myBattle.MasterEnano.Username = ConvertToString(ConvertToString(jsonParser.GetString("masterUserName"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
        }
        if (jsonParser.GetValue("masterSchool") != null)
        {
            myBattle.MasterEnano.School = ConvertToString(ConvertToString(jsonParser.GetString("masterSchool")));
        }

        if (jsonParser.GetValue("masterAvatar") != null)
        {
            myBattle.MasterEnano.Avatarurl = jsonParser.GetString("masterAvatar").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty).Replace(".png", string.Empty);
        }

        myBattle.RivalEnano = new Enano();
        if (jsonParser.GetValue("rivalUserName") != null)
        {
            myBattle.RivalEnano.Username = ConvertToString(ConvertToString(jsonParser.GetString("rivalUserName"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
        }

        if (jsonParser.GetValue("rivalSchool") != null)
        {
            myBattle.RivalEnano.School =  ConvertToString(ConvertToString(jsonParser.GetString("rivalSchool")));
        }

        if (jsonParser.GetValue("rivalAvatar") != null)
        {
            myBattle.RivalEnano.Avatarurl = jsonParser.GetString("rivalAvatar").ToString().Replace("\\", string.Empty).Replace("\"", string.Empty).Replace(".png", string.Empty);
        }

        if (jsonParser.GetValue("nivelDificultad") != null)
        {
            myBattle.GameLevel = Convert.ToInt32(jsonParser.GetNumber("nivelDificultad").ToString());        
        }
        
        if (jsonParser.GetValue("slug") != null)
        {
            // The slug is unescaped but not stripped of quotes or backslashes, unlike the
            // usernames above.
            myBattle.GameSlug = ConvertToString(ConvertToString(jsonParser.GetString("slug")));
        }


        if (jsonParser.GetValue("statusBattle")!=null)
        {
            // Only status 3 is mapped, to BattleFinalized. Any other value leaves statusBattle at
            // its default.
            if (Convert.ToInt32(jsonParser.GetNumber("statusBattle").ToString()) == 3)
            {
                myBattle.statusBattle = ObjectBattle.StatusBattle.BattleFinalized;
            }

        }

        if (jsonParser.GetValue("endDate") != null)
        {

            // The end date must match "dd-MM-yyyy" exactly, with invariant culture, or ParseExact
            // throws.
            DateTime parsedDate = DateTime.ParseExact(jsonParser.GetString("endDate"), "dd-MM-yyyy", CultureInfo.InvariantCulture);
            // The difference in whole days is measured from today's date, with no time of day
            // involved. A date one day back gives 1.
            int diff = (DateTime.Today - parsedDate).Days;
            if (diff == 0)
            {
                // The same day shows the localized "today" label, and one day back shows the
                // "yesterday" label.
                myBattle.EndDate = LTController.getInstance().getText("labelTodayBattle");
            }
            else if (diff == 1)
            {
                 myBattle.EndDate = LTController.getInstance().getText("labelYestardayBattle");
            }
            else
            {
                // Any other difference, including a date in the future, shows the day and month
                // without leading zeros. Day 05 of month 03 becomes "5-3".
                myBattle.EndDate = parsedDate.Day + "-" + parsedDate.Month;
            }
        }


        return myBattle;
    }

    /// <summary>
    /// Each array entry is parsed with ParserResultBattle, so the current battles list shares the
    /// same optional-field rules. A null array gives an empty list.
    /// </summary>
    public List<ObjectBattle> ParserGetCurrentBattles(JSONArray jsonlistBattles)
    {
        List<ObjectBattle> listBattles = new List<ObjectBattle>();
        if (jsonlistBattles != null)
        {
            
            for (int i = 0; i < jsonlistBattles.Length; i++)
            {
                JSONObject jsonBattle = jsonlistBattles[i].Obj;
                ObjectBattle battle = ParserResultBattle(jsonBattle);
                listBattles.Add(battle);
            }
        }
        return listBattles;
    }

    /// <summary>
    /// Keeps only the question entries whose "nivel" is one of the requested levels and turns each
    /// into a JugadaRespuestasGeneral. The result keeps the array's order.
    /// </summary>
    public List<JugadaRespuestasGeneral> ParserMovesGame(JSONArray jsonArrayDataGame, int[] level)
    {
        if (SystemConfig.getInstance().ModeDebug)
        {
            Debug.Log("entra " + level + " " + jsonArrayDataGame.ToString());
        }
        List<JugadaRespuestasGeneral> myDataSystemQuestions = new List<JugadaRespuestasGeneral>();
        if (jsonArrayDataGame != null)
        {
            for (int i = 0; i < jsonArrayDataGame.Length; i++)
            {
                // Entries without "nivel" are skipped, as are entries whose level is not in the
                // array. For example, with level {1, 3}, an entry at level 2 is dropped.
                JugadaRespuestasGeneral jr = null;
                JSONObject jsonMovementGame = jsonArrayDataGame[i].Obj;
                if (jsonMovementGame.GetValue("nivel") != null)
                {
                    //TRAE TODAS LAS QUESTIONES DEL NIVEL QUE NECESITO  Y CON EL TIPO
                    if (Array.IndexOf(level, Convert.ToInt32(jsonMovementGame.GetNumber("nivel").ToString())) != -1)
                    {
                        // Defaults for any key the entry lacks: zero for the numbers, an empty
                        // string for the question and empty lists for the arrays.
                        int IdJuegoJugada = 0; //equivalent to id
                        string TextoPregunta = string.Empty;
                        List<object> TextoRespuestas = new List<object>();
                        List<int> ArrayRespuestas = new List<int>();
                        List<int> ArrayContador = new List<int>();
                        int Tipo = 0;
                        int Nivel = 0;
                        List<int> ArrayAudio = new List<int>();
                        int PreguntaAudio = 0;

                        if (jsonMovementGame.GetValue("idJuegoJugada")!=null)
                        {
                            IdJuegoJugada = Convert.ToInt32(jsonMovementGame.GetNumber("idJuegoJugada").ToString());
                        }

                        if (jsonMovementGame.GetValue("nivel") != null)
                        {
                            Nivel = Convert.ToInt32(jsonMovementGame.GetNumber("nivel").ToString());
                        }

                        // Language TEXT
                        if (jsonMovementGame.GetValue("textoPregunta") != null)
                        {
                            // The question text is unescaped twice and then stripped of
                            // backslashes and double quotes.
                            TextoPregunta = ConvertToString(ConvertToString(jsonMovementGame.GetString("textoPregunta"))).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty);
                        }

                        // Answers may be text or numbers, so the list holds objects. The key
                        // "TextoRespuestas" has a capital T, while the other keys here are
                        // lowercase.
                        if (jsonMovementGame.GetValue("TextoRespuestas") != null)
                        {
                            JSONArray jsonArrayMessage = jsonMovementGame.GetArray("TextoRespuestas");
                            for (int j = 0; j < jsonArrayMessage.Length; j++)
                            {
                                int a =0;
                                // An item whose text form starts with a double quote is a JSON
                                // string. It is unescaped and stripped, so a quoted gato becomes
                                // the plain string gato.
                                if (jsonArrayMessage[j].ToString().StartsWith("\""))
                                {
                                    TextoRespuestas.Add(ConvertToString(ConvertToString(jsonArrayMessage[j].Str)).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty));
                                }  
                                else if (Int32.TryParse(jsonArrayMessage[j].ToString(),out a))
                                {
                                    TextoRespuestas.Add(a);
                                    
                                }
                                else if (jsonArrayMessage[j].Str is string)
                                {
                                    TextoRespuestas.Add(ConvertToString(ConvertToString(jsonArrayMessage[j].Str)).ToString().Replace("\\", string.Empty).Replace("\"", string.Empty));

                                }
                                else
                                {
                                    TextoRespuestas.Add(jsonArrayMessage[j].ToString());                                    
                                }
                            }
                        }

                        if (jsonMovementGame.GetValue("arrayRespuestas") != null)
                        {
                            JSONArray jsonArrayMessage = jsonMovementGame.GetArray("arrayRespuestas");
                            for (int j = 0; j < jsonArrayMessage.Length; j++)
                            {
                                // Answer indexes are converted with Convert.ToInt32, which rounds
                                // fractional values rather than truncating them.
                                ArrayRespuestas.Add(Convert.ToInt32(jsonArrayMessage[j].Number));
                            }
                        }

                        // The counter and audio arrays also get a null check after the key check,
                        // so a key whose value is not an array adds nothing.
                        if (jsonMovementGame.GetValue("arrayContador") != null)
                        {
                            JSONArray jsonArrayMessage = jsonMovementGame.GetArray("arrayContador");
                            if (jsonArrayMessage != null)
                            {
                                for (int j = 0; j < jsonArrayMessage.Length; j++)
                                {
                                    ArrayContador.Add(Convert.ToInt32(jsonArrayMessage[j].Number));
                                }
                            }
                        }

                        if (jsonMovementGame.GetValue("tipo") != null)
                        {
                            Tipo = Convert.ToInt32(jsonMovementGame.GetNumber("tipo").ToString());
                        }

                        if (jsonMovementGame.GetValue("arrayaudio") != null)
                        {
                            JSONArray jsonArrayMessage = jsonMovementGame.GetArray("arrayaudio");
                            if (jsonArrayMessage != null)
                            {
                                for (int j = 0; j < jsonArrayMessage.Length; j++)
                                {
                                    ArrayAudio.Add(Convert.ToInt32(jsonArrayMessage[j].Number));
                                }
                            }
                        }

                        if (jsonMovementGame.GetValue("preguntaAudio") != null)
                        {
                            PreguntaAudio = Convert.ToInt32(jsonMovementGame.GetNumber("preguntaAudio").ToString());
                        }

                        // The constructor takes level last, after the audio values, so argument
                        // order matters when this call is changed.
                        jr = new JugadaRespuestasGeneral(IdJuegoJugada, TextoPregunta, TextoRespuestas, ArrayRespuestas, ArrayContador, Tipo, ArrayAudio, PreguntaAudio, Nivel);
                        myDataSystemQuestions.Add(jr);
                    }
                }
            }
        }
        return myDataSystemQuestions;
    }

    /// <summary>
    /// Decodes escape sequences in server text. A null input comes back as null.
    /// </summary>
    private string ConvertToString(string textoaux)
    {
        if (textoaux != null)
        {
            textoaux = textoaux.Replace("\\u0022", "''");
            return Regex.Unescape(textoaux);
        }
        else
        {
            return textoaux;
        }
    }

}
