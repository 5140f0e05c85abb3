/*
 * Forwards a language button's ISO code to the language-change handler on a configured controller
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageButtonSelector : MonoBehaviour {
    public string nameLanguage;
    public string iso;
    public int idLanguage;
    public GameObject controller;

    public void ClickedButton() {
        // Both checks run independently, so a controller holding both managers notifies each.
        if (controller.GetComponent<MenuUIManager>()) controller.GetComponent<MenuUIManager>().OnClickChangeLanguage(iso);
        if (controller.GetComponent<CanvasSceneLevels>()) controller.GetComponent<CanvasSceneLevels>().OnClickChangeLanguage(iso);
    }
}
