/*
 * Sets a Text or TextMesh on this object to the localized string for a key in the current app
 * language, optionally refreshing it whenever that language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLanguage : MonoBehaviour {
    public string keyText;
    private string languageAppActual;

    public bool forceUpCase;
    public bool checkVersion;

	// Use this for initialization
	void Start () {
        UpdateLanguage();
	}
	
	// Update is called once per frame
	void Update () {
        // Comparing against the cached ISO limits lookups to frames where the language actually
        // switched.
        if (checkVersion && SystemConfig.getInstance().actualLanguage.iso != null && !SystemConfig.getInstance().actualLanguage.iso.Equals(this.languageAppActual)) {
            UpdateLanguage();
        }   
	}

    void UpdateLanguage() {
        if(SystemConfig.getInstance().actualLanguage.iso == null) {
            return;
        }
        this.languageAppActual = SystemConfig.getInstance().actualLanguage.iso;
        string textString = LTController.getInstance().getText(keyText);
        if (forceUpCase) textString = textString.ToUpper();

        // An empty lookup result leaves the existing text untouched; Text takes priority over
        // TextMesh.
        if (this.GetComponent<Text>() != null && !textString.Equals(string.Empty)) this.GetComponent<Text>().text = textString;
        else if (this.GetComponent<TextMesh>() != null && !textString.Equals(string.Empty)) this.GetComponent<TextMesh>().text = textString;
    }
}
