/*
 * Shows a filterable list of the games that have a freemium icon and name, opened over either the
 * levels canvas or the login canvas. ShowPanel saves the title, swaps the host canvas children,
 * moves the camera and fills the list with all subjects; OnClickClose undoes each of those steps.
 * OnClickSubject toggles a subject filter, which RefreshList applies and ActiveButtons mirrors.
 * Choosing a list item opens the store page built from that game's Configtitle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelInfoSceneLevels : MonoBehaviour, ParentalGatesUIInterface
{
    public CanvasSceneLevels canvasSceneLevels;
    public SceneLoginMenuUIController canvasSceneLogin;

    public Text titleTop;

    public CameraControllerGamesSelectLevel cameraController;

    [Header("Panel Info")]
    public ListViewController listViewInfo;
    int SI_Operation_ParentalGates_ClickFreemium = 1;
    int SI_Operation_ParentalGates_ClickGameCenter = 2;

    /// <summary>
    /// 0 means no filter; any other value is cast to GamesManager.Asignaturas and lights the button
    /// at index value minus one.
    /// </summary>
    int selectedSubject = 0;
    List<ObjectJuego> newRealList;

    public GameObject noGamesText;
    public Image[] buttonsList;

    List<ObjectJuego> myListInfo = new List <ObjectJuego>();
    string lastTitleText = string.Empty;
    ObjectJuego selectedObjectJuego;

    void Start()
    {
        listViewInfo.OnSelectionChanged += (int index) =>
        {
            // The index refers to newRealList, which RefreshList rebuilds in the same order as the
            // list items. Dashes in Configtitle become dots, so "a-b" yields "a.b" at the end of
            // the store id.
            Application.OpenURL("market://details?id=com.melrivex.freemium." + newRealList[index].Configtitle.Replace("-", "."));
        };

    }

    //PANEL INFO
    public void ShowPanel()
    {
        selectedSubject = 0;
        // Saved so OnClickClose can restore the title shown before the panel opened.
        lastTitleText = titleTop.text;
        titleTop.text = LTController.getInstance().getText("infoAll");

        if (canvasSceneLevels != null)
        {
            // Both host canvases are optional. The null checks let the same panel serve either
            // scene, and OnClickClose reverses these exact SetActive calls.
            canvasSceneLevels.gePanelUI.transform.GetChild(0).gameObject.SetActive(false);
            canvasSceneLevels.gePanelUI.transform.GetChild(1).gameObject.SetActive(false);
        }
        if (canvasSceneLogin != null)
        {
            canvasSceneLogin.transform.GetChild(0).gameObject.SetActive(false);
            canvasSceneLogin.transform.GetChild(1).gameObject.SetActive(true);
        }
        if(cameraController != null)
        {

            cameraController.moveToMarker(2);
        }

        RefreshList(GamesManager.Asignaturas.Todos);
		ActiveButtons (0);

    }

    public void OnClickClose()
    {
        titleTop.text = lastTitleText;

        if (canvasSceneLevels != null)
        {
           
            canvasSceneLevels.gePanelUI.transform.GetChild(0).gameObject.SetActive(true);
            canvasSceneLevels.gePanelUI.transform.GetChild(1).gameObject.SetActive(true);
        }
        if (canvasSceneLogin != null)
        {
            canvasSceneLogin.transform.GetChild(0).gameObject.SetActive(true);
            canvasSceneLogin.transform.GetChild(1).gameObject.SetActive(false);
        }

        if (cameraController != null)
        {
            cameraController.moveToMarker(0);
        }
        this.gameObject.SetActive(false);
        listViewInfo.ClearItems();
    }
    public void OnClickTORRINORPro()
    {
        Application.OpenURL("market://details?id=com.melrivex.gamecenter");
    }
    public void OnClickSubject(int subject)
    {
        if (canvasSceneLevels != null)
        {
            if (canvasSceneLevels.audioManager != null)
            {
                canvasSceneLevels.audioManager.PlayFX("Siguiente");
            }
        }
        // Clicking the current subject clears the filter. With subject 2 selected, clicking 2
        // shows all games, while clicking 3 switches to subject 3.
        if (subject != selectedSubject)
        {
            titleTop.text = LTController.getInstance().getText("infoSubject" + subject);
            RefreshList((GamesManager.Asignaturas)subject);
			ActiveButtons(subject);
            selectedSubject = subject;
        }
        else
        {
            titleTop.text = LTController.getInstance().getText("infoAll");
            RefreshList(GamesManager.Asignaturas.Todos);
			ActiveButtons(0);
            selectedSubject = 0;
        }

    }

    void ActiveButtons(int subject)
    {
        for (int i = 0; i < buttonsList.Length; i++)
        {
            // Button i stands for subject i + 1. For subject 2 only index 1 stays opaque and the
            // rest drop to half alpha; subject 0 keeps all buttons opaque.
            if (subject == 0 || subject == (i + 1))
            {
                buttonsList[i].color = Color.white;
            }
            else
            {
                buttonsList[i].color = new Color(1, 1, 1, 0.5f);
            }

        }
    }

    void RefreshList(GamesManager.Asignaturas subject)
    {
        listViewInfo.ClearItems();


        myListInfo = GamesManager.getInstance().GetGamesSubject(subject);

        newRealList = new List<ObjectJuego>();

        foreach (ObjectJuego mymGame in myListInfo)
        {
            // Only games with both an icon path and a non-empty freemium name are listed.
            if (mymGame.IconFreemium != null && !mymGame.NameFreemium.Equals(string.Empty))
                newRealList.Add(mymGame);

        }
        noGamesText.SetActive(newRealList.Count == 0);
        listViewInfo.AddItems(newRealList.Count);

        for (int g = 0; g < newRealList.Count; g++)
        {

            string nombre = string.Empty;
            if (SystemConfig.getInstance().actualLanguage.iso.Equals("en_EN"))
            {
                nombre = newRealList[g].NameFreemiumEn;
            }
            else
            {
                nombre = newRealList[g].NameFreemium;
            }

            // The longer suffix is removed first so the shorter one cannot leave a stray dash
            // behind. Children 1, 2 and 3 of each item hold the name, the subject-and-course text
            // and the icon.
            listViewInfo.GetListItems()[g].gameObject.transform.GetChild(1).GetComponent<Text>().text = nombre.Replace(" - TORRINOR", string.Empty).Replace(" TORRINOR", string.Empty);
            listViewInfo.GetListItems()[g].gameObject.transform.GetChild(2).GetComponent<Text>().text = GamesManager.getInstance().GetSubjectSystem(newRealList[g].Configsubject) + " " + GamesManager.getInstance().GetCourseSystem(newRealList[g].Configcourse);

            Texture2D textura = Resources.Load<Texture2D>(newRealList[g].IconFreemium);

            // If the Resources path does not load a texture, the item keeps its existing image.
            if (textura != null)
            {

                listViewInfo.GetListItems()[g].gameObject.transform.GetChild(3).GetComponent<Image>().sprite = Sprite.Create(textura, new Rect(0, 0, textura.width, textura.height), new Vector2(0.5f, 0.5f));




            }
        }

        // Puts the list back at world y 0, keeping x, after every rebuild.
        listViewInfo.GetComponent<RectTransform>().position = new Vector2(listViewInfo.GetComponent<RectTransform>().position.x, 0);
    }





    //PARENTAL GATES
    public void RequestParentalGates(System.Object myobject, int operationParentalGates)
    {

        // The operation codes are compared against the two fields declared above; any other value
        // opens nothing.
        if (operationParentalGates == SI_Operation_ParentalGates_ClickFreemium)
        {
            Application.OpenURL("http://itunes.apple.com/app/" + selectedObjectJuego.IdAppleStore);
        }
        if (operationParentalGates == SI_Operation_ParentalGates_ClickGameCenter)
        {
            Application.OpenURL("https://itunes.apple.com/us/app/little-smart-planet-juegos/id866965320?l=es&ls=1&mt=8");
        }
    }

}
