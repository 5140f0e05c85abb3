/*
 * Shows one server message as a banner that slides in, and carries the user's answer back to the
 * server. Open stores the message and either asks a yes/no question through MenuAlertsUI or posts
 * the message as read. MenuAlertsUI reports the pressed button to RequestAlert, which sends the
 * matching WebServiceController request with this object as callback, and the reply arrives in
 * Request. A successful reply for operation 18 runs ForceLoadCourse, which loads the game's asset
 * bundle and then its scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AlertNotifications : MonoBehaviour, MenuAlertsUIInterface, WebServiceInterface
{
    public Text innerText;

    /// <summary>
    /// Set in Open and read by RequestAlert, CheckIfLocal and ForceLoadCourse, so Open must run
    /// before any of them.
    /// </summary>
    private ObjectMessage objectMessage;
    private bool stopDestroy;
    /// <summary>
    /// Alert ids handed to ShowAlert2Buttons and matched in RequestAlert; the two must stay
    /// distinct so an invitation answer is never taken for a challenge answer.
    /// </summary>
    private int alertOperationInviteFriendNotification = 10;
    private int alertOperationRequestChallengerFriendNotification = 11;

    void Awake()
    {

    }

    /// <summary>
    /// Slides the banner up to y = 65 and unlocks the screen. Unless stopDestroy is set, the
    /// GameObject is destroyed after 0.6 s, the same length as the tween, so it goes away only once
    /// it is off screen.
    /// </summary>
    public void Close()
    {
        // Cancelling first keeps a still-running tween from Open from fighting this one.
        LeanTween.cancel(this.gameObject);
        LeanTween.move(this.gameObject.GetComponent<RectTransform>(), new Vector3(0, 65, 0), 0.6f).setEase(LeanTweenType.easeOutCubic);
        MenuAlertsUI.getInstance().UnlockScreen();

        if (!stopDestroy)
        {
            StartCoroutine(WaitForDestronyNotification(0.6f));
        }
    }

    /// <summary>
    /// Must be called once per banner before any answer or reply arrives. It also slides the banner
    /// down to the origin over 0.6 s.
    /// </summary>
    public void Open(ObjectMessage objectMessageAux, MenuAlertsUI menuAlertsUIAux)
    {
        objectMessage = objectMessageAux;
        innerText.text = objectMessage.Title;        
        // An invitation (type 1) or a challenge (type 2) asks for its answer; any other message is marked as read.
        if (objectMessage.TypeMessage == 1 || objectMessage.TypeMessage == 2)
        {
            // Every "$_User" in the localized text is replaced by the sender's name.
            string question = LTController.getInstance().getText(objectMessage.TypeMessage == 1 ? "alertInviteFriendNotification" : "alertChallengeNotification").Replace("$_User", objectMessage.SenderUserName);
            // Passes this object as the callback with id 10 for an invitation or 11 for a
            // challenge; MenuAlertsUI later hands that id and the pressed button to RequestAlert.
            MenuAlertsUI.getInstance().ShowAlert2Buttons(question, LTController.getInstance().getText("buttonYes"), LTController.getInstance().getText("buttonNo"), this, objectMessage.TypeMessage == 1 ? alertOperationInviteFriendNotification : alertOperationRequestChallengerFriendNotification);
        }
        else
        {
            // Only the title is shown in this case, and the server's answer comes back to Request.
            WebServiceController.getInstance().PostMessageAsReaded(objectMessage.IdMessage, this);
        }

        LeanTween.cancel(this.gameObject);
        LeanTween.move(this.gameObject.GetComponent<RectTransform>(), new Vector3(0, 0, 0), 0.6f).setEase(LeanTweenType.easeOutCubic);        
    }

    IEnumerator WaitForDestronyNotification(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Callback for WebServiceController replies: operation names the request and HTTP_StatusCode
    /// its result. Any code other than 200 hides the loading alert and shows the server-problems
    /// alert, and an operation not listed here is ignored.
    /// </summary>
    public void Request(object myobject, int operation, int HTTP_StatusCode)
    {
        switch (operation)
        {
            case 24:
                MenuAlertsUI.getInstance().HideAlertLoading();
                if (HTTP_StatusCode == 200)
                {
                }
                else
                {
                    MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertServerProblems"), null, -1, false, string.Empty);
                }
                break;
            case 25:
                MenuAlertsUI.getInstance().HideAlertLoading();
                if (HTTP_StatusCode == 200)
                {
                }
                else
                {
                    MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertServerProblems"), null, -1, false, string.Empty);
                }
                break;
            case 18:
                if (HTTP_StatusCode == 200)
                {
                    // The loading alert is left up here, because ForceLoadCourse goes on to load a
                    // scene rather than return to the menu.
                    StartCoroutine(ForceLoadCourse());
                }
                else
                {
                    MenuAlertsUI.getInstance().HideAlertLoading();
                    MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertServerProblems"), null, -1, false, string.Empty);
                }
                break;
            case 19:
                MenuAlertsUI.getInstance().HideAlertLoading();
                if (HTTP_StatusCode == 200)
                {
                }
                else
                {
                    MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertServerProblems"), null, -1, false, string.Empty);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called by MenuAlertsUI with the id given in Open. Button 1 is taken as yes and any other
    /// value as no. Each branch that calls the server first shows a loading alert, which Request
    /// hides when the reply comes in.
    /// </summary>
    public void RequestAlert(object myobject, int operationAlert, int button)
    {
        if (operationAlert == alertOperationInviteFriendNotification)
        {
            MenuAlertsUI.getInstance().ShowAlertLoading(this, -1, true);
            if (button == 1)
            {
                WebServiceController.getInstance().PostConfirmAddFriend(objectMessage.IdMessage, objectMessage.SenderUserName, this);
            }
            else
            {
                WebServiceController.getInstance().PostRejectAddFriend(objectMessage.IdMessage, objectMessage.SenderUserName, this);
            }                                                            
        }

        if (operationAlert == alertOperationRequestChallengerFriendNotification)
        {
            if (button == 1)
            {
                ObjectJuego myGame = GamesManager.getInstance().GetInfoGame(objectMessage.Battle.GameSlug);
                // Acceptance is posted only when the game's bundle for the saved version is
                // already in the cache; otherwise no request is sent and the alert names the
                // game's course title.
                if (CheckIfLocal())
                {
                    MenuAlertsUI.getInstance().ShowAlertLoading(this, -1, true);
                    WebServiceController.getInstance().PostBattleAcceptUser(objectMessage.Battle, this);
                }
                else
                {
                    MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertCheckAssetsCourse") + myGame.Configcoursetitle, null, -1, false, string.Empty);
                }
            }
            else
            {
                MenuAlertsUI.getInstance().ShowAlertLoading(this, -1, true);
                // Declining posts the cancel whatever the cache holds.
                WebServiceController.getInstance().PostBattleCancelUser(false, objectMessage.Battle, this);
            }
        }        
    }

    /// <summary>
    /// Records the message's battle as the current battle with status BattleAccepted, selects its
    /// game and level, makes sure the game's bundle is in the cache and only then starts the game
    /// scene.
    /// </summary>
    IEnumerator ForceLoadCourse()
    {
        // Releases assets no longer referenced before a bundle and a new scene are loaded.
        Resources.UnloadUnusedAssets();
        PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle = objectMessage.Battle;
        PlayerController.getInstance().dataSystem._enanoActual.CurrentBattle.statusBattle = ObjectBattle.StatusBattle.BattleAccepted;        
        ObjectJuego myGame = GamesManager.getInstance().GetInfoGame(objectMessage.Battle.GameSlug);
        GamesManager.getInstance().myGameSelect = myGame;
        PlayerController.getInstance().dataSystem._levelActualPlay = objectMessage.Battle.GameLevel;        
             

        PlayerController.getInstance().dataSystem._level = myGame.Configgamelevel;
        int version = -1;
        // Picks the saved bundle version for the game's course. For example, Configcourse 3 reads
        // "assetBundleThird", while a course outside 1 to 6 leaves -1. PlayerPrefs.GetInt gives 0
        // for a key that was never saved.
        switch (myGame.Configcourse)
        {
            case 1:
                version = PlayerPrefs.GetInt("assetBundlePrimary");
                break;
            case 2:
                version = PlayerPrefs.GetInt("assetBundleSecondary");
                break;
            case 3:
                version = PlayerPrefs.GetInt("assetBundleThird");
                break;
            case 4:
                version = PlayerPrefs.GetInt("assetBundleFourth");
                break;
            case 5:
                version = PlayerPrefs.GetInt("assetBundleFifth");
                break;
            case 6:
                version = PlayerPrefs.GetInt("assetBundleSixth");
                break;
        }

        string urlAssetBundle = SystemConfig.getInstance().UrlAssetBundles + SystemConfig.getInstance().version + "/";

        // Example: Science2a on Android gives UrlAssetBundles + version + "/Android/Science2a.unity3d",
        // the game's bundle as AssetsBundleManager downloads it.
        // Editors use the Android bundles, and any other platform keeps only the folder URL.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WebGLPlayer)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor)
            {
                urlAssetBundle = urlAssetBundle + "Android/" + myGame.Configtitle + ".unity3d";
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                urlAssetBundle = urlAssetBundle + "iOS/" + myGame.Configtitle + ".unity3d";
            }
            if (Application.platform == RuntimePlatform.WP8Player)
            {
                urlAssetBundle = urlAssetBundle + "WP8/" + myGame.Configtitle + ".unity3d";
            }
            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                urlAssetBundle = urlAssetBundle + "WebGl/" + myGame.Configtitle + ".unity3d";
            }
        }

        // Yielding on the WWW waits until the bundle for this version is either read from the
        // cache or downloaded and cached. Only after that does the scene load start.
        WWW assetBundleDownload = WWW.LoadFromCacheOrDownload(urlAssetBundle, version);
        yield return assetBundleDownload;
        // The scene name comes from myGameSelect, which was set above to this battle's game.
        SceneLoadController.getInstance().StartLoading(GamesManager.getInstance().myGameSelect.Configscenegame);
    }

    /// <summary>
    /// Builds the same URL and version as ForceLoadCourse, so the cache check matches the key
    /// ForceLoadCourse will later request. The two must be kept in step.
    /// </summary>
    private bool CheckIfLocal()
    {
        ObjectJuego myGame = GamesManager.getInstance().GetInfoGame(objectMessage.Battle.GameSlug);
        string urlAssetBundle = SystemConfig.getInstance().UrlAssetBundles + SystemConfig.getInstance().version + "/";
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WebGLPlayer)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor)
            {
                urlAssetBundle = urlAssetBundle + "Android/" + myGame.Configtitle + ".unity3d";
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                urlAssetBundle = urlAssetBundle + "iOS/" + myGame.Configtitle + ".unity3d";
            }
            if (Application.platform == RuntimePlatform.WP8Player)
            {
                urlAssetBundle = urlAssetBundle + "WP8/" + myGame.Configtitle + ".unity3d";
            }
            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                urlAssetBundle = urlAssetBundle + "WebGl/" + myGame.Configtitle + ".unity3d";
            }
        }

        int myVersion = -1;
        switch (myGame.Configcourse)
        {
            case 1:
                myVersion = PlayerPrefs.GetInt("assetBundlePrimary");
                break;
            case 2:
                myVersion = PlayerPrefs.GetInt("assetBundleSecondary");
                break;
            case 3:
                myVersion = PlayerPrefs.GetInt("assetBundleThird");
                break;
            case 4:
                myVersion = PlayerPrefs.GetInt("assetBundleFourth");
                break;
            case 5:
                myVersion = PlayerPrefs.GetInt("assetBundleFifth");
                break;
            case 6:
                myVersion = PlayerPrefs.GetInt("assetBundleSixth");
                break;
        }
                
        // True only when this exact URL is cached under this exact version number; the same URL
        // cached under another version gives false.
        if (Caching.IsVersionCached(urlAssetBundle, myVersion))
        {
            return true;
        }
        return false;
    }
}
