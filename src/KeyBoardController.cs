using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The clase keyboard con el comportamiento y estados del teclado
/// </summary>
public class Keyboard : MonoBehaviour
{
    /// <summary>
    /// The ge keyboard.
    /// </summary>
    public static GameObject geKeyboard;

    /// <summary>
    /// The input.
    /// </summary>
    public GameObject input;

    /// <summary>
    /// The keyboard showing.
    /// </summary>
    private bool keyboardShowing;

    /// <summary>
    /// The scene login menu user interface controller.
    /// </summary>
    public SceneLoginMenuUIController sceneLoginMenuUIController;

    /// <summary>
    /// The system.
    /// </summary>
    private EventSystem system;

    /// <summary>
    /// The keyboard background.
    /// </summary>
    [Header("APPEARENCE")]
    public Sprite KeyboardBackground;

    /// <summary>
    /// The key off.
    /// </summary>
    public Sprite KeyOff;

    /// <summary>
    /// The special off.
    /// </summary>
    public Sprite SpecialOff;

    /// <summary>
    /// The space.
    /// </summary>
    public Sprite Space;

    /// <summary>
    /// The enter text.
    /// </summary>
    public bool EnterText;

    /// <summary>
    /// The key enter.
    /// </summary>
    public Sprite EnterKey;

    /// <summary>
    /// The enter image.
    /// </summary>
    public Sprite EnterImage;

    /// <summary>
    /// The mayus text.
    /// </summary>
    public bool MayusText;

    /// <summary>
    /// The mayus image.
    /// </summary>
    public Sprite MayusImage;

    /// <summary>
    /// The minus text.
    /// </summary>
    public bool MinusText;

    /// <summary>
    /// The minus image.
    /// </summary>
    public Sprite MinusImage;

    /// <summary>
    /// The quit image.
    /// </summary>
    public Sprite QuitImage;

    /// <summary>
    /// The quit text.
    /// </summary>
    public bool QuitText;

    /// <summary>
    /// The delete sprite.
    /// </summary>
    public Sprite DeleteImage;

    /// <summary>
    /// The delete text.
    /// </summary>
    public bool DeleteText;

    /// <summary>
    /// The numbers image.
    /// </summary>
    public Sprite NumbersImage;

    /// <summary>
    /// The numbers text.
    /// </summary>
    public bool NumbersText;

    /// <summary>
    /// The abc_2 image.
    /// </summary>
    public Sprite abc2Image;

    /// <summary>
    /// The abc_2 text.
    /// </summary>
    public bool abc2Text;

    /// <summary>
    /// The special mayus image.
    /// </summary>
    public Sprite SpecialMayusImage;

    /// <summary>
    /// The special mayus text.
    /// </summary>
    public bool SpecialMayusText;

    /// <summary>
    /// The special minus image.
    /// </summary>
    public Sprite SpecialMinusImage;

    /// <summary>
    /// The special minus text.
    /// </summary>
    public bool SpecialMinusText;

    /// <summary>
    /// The color of the key normal.
    /// </summary>
    public Color KeyNormalColor = Color.white;

    /// <summary>
    /// The color of the key pressed.
    /// </summary>
    public Color KeyPressedColor = Color.grey;

    /// <summary>
    /// The color of the key highlighted.
    /// </summary>
    public Color KeyHighlightedColor = Color.cyan;

    /// <summary>
    /// The color of the key off text.
    /// </summary>
    public Color KeyOffTextColor = Color.black;

    /// <summary>
    /// The color of the key special off text.
    /// </summary>
    public Color KeySpecialOffTextColor = Color.black;

    /// <summary>
    /// The size of the enter text.
    /// </summary>
    public int EnterTextSize = 22;

    /// <summary>
    /// The enter string.
    /// </summary>
    public string EnterStr = "ENTER";
    /// <summary>
    /// The color of the enter text.
    /// </summary>
    public Color EnterTextColor = Color.black;

    /// <summary>
    /// The size of the mayus text.
    /// </summary>
    public int MayusTextSize = 22;

    /// <summary>
    /// The mayus str.
    /// </summary>
    public string MayusStr = "MAYUS";

    /// <summary>
    /// The color of the key mayus text.
    /// </summary>
    public Color KeyMayusTextColor = Color.black;

    /// <summary>
    /// The size of the minus text.
    /// </summary>
    public int MinusTextSize = 22;

    /// <summary>
    /// The minus str.
    /// </summary>
    public string MinusStr = "minus";

    /// <summary>
    /// The color of the key minus text.
    /// </summary>
    public Color KeyMinusTextColor = Color.black;

    /// <summary>
    /// The size of the quit text.
    /// </summary>
    public int QuitTextSize = 22;

    /// <summary>
    /// The quit string.
    /// </summary>
    public string QuitStr = "QUIT";

    /// <summary>
    /// The color of the key quit text.
    /// </summary>
    public Color KeyQuitTextColor = Color.black;

    /// <summary>
    /// The size of the delete text.
    /// </summary>
    public int DeleteTextSize = 22;

    /// <summary>
    /// The delete string.
    /// </summary>
    public string DeleteStr = "DELETE";

    /// <summary>
    /// The color of the key delete text.
    /// </summary>
    public Color KeyDeleteTextColor = Color.black;

    /// <summary>
    /// The size of the numbers text.
    /// </summary>
    public int NumbersTextSize = 22;
    /// <summary>
    /// The numbers string.
    /// </summary>
    public string NumbersStr = "?123";
    /// <summary>
    /// The color of the key numbers text.
    /// </summary>
    public Color KeyNumbersTextColor = Color.black;

    /// <summary>
    /// The size of the abc_2 text.
    /// </summary>
    public int abc2TextSize = 22;

    /// <summary>
    /// The string of abc_2.
    /// </summary>
    public string abc2Str = "abc";

    /// <summary>
    /// The color of the key abc2 text.
    /// </summary>
    public Color KeyAbc2TextColor = Color.black;

    /// <summary>
    /// The size of the special mayus text.
    /// </summary>
    public int SpecialMayusTextSize = 22;

    /// <summary>
    /// The special mayus string.
    /// </summary>
    public string SpecialMayusStr = "ÁÈÜ";

    /// <summary>
    /// The color of the key special mayus text.
    /// </summary>
    public Color KeySpecialMayusTextColor = Color.black;

    /// <summary>
    /// The size of the special minus text.
    /// </summary>
    public int SpecialMinusTextSize = 22;

    /// <summary>
    /// The special minus string.
    /// </summary>
    public string SpecialMinusStr = "áèü";

    /// <summary>
    /// The color of the key special minus text.
    /// </summary>
    public Color KeySpecialMinusTextColor = Color.black;

    /// <summary>
    /// The position adjust y.
    /// </summary>
    private int positionAdjustY = 20;

    /// <summary>
    /// The login panel Y before the keyboard raised it.
    /// </summary>
    private float loginPanelRestY;

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    public static Keyboard getInstance()
    {
        // The keyboard is a single shared object: it is looked up once by the name "Keyboard" and
        // cached in the static field, so every caller gets the same instance while that object
        // exists.
        if (geKeyboard == null)
        {
            // A keyboard already placed in the scene is reused before a new one is loaded, so a
            // scene copy and a prefab copy never both exist under the same name.
            geKeyboard = GameObject.Find("Keyboard");
            if (geKeyboard == null)
            {
                // The prefab is only loaded when no object named "Keyboard" exists. It is renamed
                // right after loading so later Find calls match it rather than the "(Clone)" name
                // Unity gives instances.
                geKeyboard = Instantiate(Resources.Load("Prefabs/General/Keyboard"), Vector3.zero, Quaternion.identity) as GameObject;
                geKeyboard.name = "Keyboard";
            }
        }
        // The Keyboard component may sit on a child of the root object, so the search covers
        // children and not only the root.
        return geKeyboard.GetComponentInChildren<Keyboard>();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        // Skins the keys before the first show, so the inspector sprites and texts are already in
        // place when the panel slides up.
        this.SetKeyboard();
        // Parks the panel below the bottom edge of the screen: half the screen height plus
        // positionAdjustY. For example, 1080 pixels high gives y = -540 - 20 = -560. QuitKeyBoard
        // returns it to this same Y.
        this.gameObject.GetComponent<RectTransform>().transform.position = new Vector3(this.gameObject.GetComponent<RectTransform>().transform.position.x, -Screen.height / 2 - this.positionAdjustY, 1);
        // The login canvas is optional. When it is missing, the controller stays null and the
        // show, hide and Enter paths skip the login panel steps.
        if (GameObject.Find("CanvasControllerLogin") != null)
        {
            this.sceneLoginMenuUIController = GameObject.Find("CanvasControllerLogin").GetComponent<SceneLoginMenuUIController>();
        }

        this.system = EventSystem.current;
    }

    /// <summary>
    /// Shows the keyboard.
    /// </summary>
    /// <param name="geinput">Geinput.</param>
    public void ShowKeyboard(GameObject geinput)
    {
        // A second show while the keyboard is already up only changes the input target. This
        // stops the login panel being pushed up another 100 units.
        this.input = geinput;
        if (!this.keyboardShowing)
        {
            // Any slide still running is cancelled first, so a quick hide then show does not leave
            // two tweens fighting over the same Y.
            LeanTween.cancel(this.gameObject.GetComponent<RectTransform>().gameObject);
            LeanTween.moveY(this.gameObject.GetComponent<RectTransform>().gameObject, -5, 0.5f);

            if (this.sceneLoginMenuUIController != null)
            {
                // The third child of the canvas's first child is the panel that makes room for the
                // keyboard. It moves up 100 units from its rest Y, and QuitKeyBoard moves it
                // back to the Y recorded here. The two steps must stay paired, or the panel drifts.
                // While the hide slide still runs, the panel is not at rest, so the recorded Y stays.
                if (!LeanTween.isTweening(this.sceneLoginMenuUIController.transform.GetChild(0).GetChild(2).GetComponent<RectTransform>().gameObject))
                {
                    this.loginPanelRestY = this.sceneLoginMenuUIController.transform.GetChild(0).GetChild(2).position.y;
                }
                LeanTween.cancel(this.sceneLoginMenuUIController.transform.GetChild(0).GetChild(2).GetComponent<RectTransform>().gameObject);
                LeanTween.moveY(this.sceneLoginMenuUIController.transform.GetChild(0).GetChild(2).GetComponent<RectTransform>().gameObject, this.loginPanelRestY + 100f, 0.5f);
            }

            CustomController.getInstance().StartModeKeyboard();

            this.keyboardShowing = true;
        }
    }

    /// <summary>
    /// Quits the key board.
    /// </summary>
    public void QuitKeyBoard()
    {
        // Hiding is skipped when the keyboard is not showing, so the login panel is never lowered
        // without first having been raised.
        if (this.keyboardShowing)
        {
            LeanTween.cancel(this.gameObject.GetComponent<RectTransform>().gameObject);
            LeanTween.moveY(this.gameObject.GetComponent<RectTransform>().gameObject, -Screen.height / 2 - this.positionAdjustY, 0.5f);

            if (this.sceneLoginMenuUIController != null)
            {
                LeanTween.cancel(this.sceneLoginMenuUIController.transform.GetChild(0).GetChild(2).GetComponent<RectTransform>().gameObject);
                LeanTween.moveY(this.sceneLoginMenuUIController.transform.GetChild(0).GetChild(2).GetComponent<RectTransform>().gameObject, this.loginPanelRestY, 0.5f);
            }


            CustomController.getInstance().StopModeKeyboard();
            this.keyboardShowing = false;
        }
    }

    /// <summary>
    /// Changes the keyboard.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void ChangeKeyboard(GameObject obj)
    {
        // The key's GameObject name selects the layout. "2MinusSpecial" is the "abc" key on the
        // other layouts and leads back to the lowercase letters.
        if (StringCompare.IsEqual(obj.transform.name, "MinusSpecial") || StringCompare.IsEqual(obj.transform.name, "2MinusSpecial"))
        {
            this.SearchCorrectKeyboard("KeyboardMinus");
        }
        else if (StringCompare.IsEqual(obj.transform.name, "MayusSpecial"))
        {
            this.SearchCorrectKeyboard("KeyboardMayus");
        }
        else if (StringCompare.IsEqual(obj.transform.name, "123Special"))
        {
            this.SearchCorrectKeyboard("Numbers");
        }
        else if (StringCompare.IsEqual(obj.transform.name, "SpecialMayusSpecial"))
        {
            this.SearchCorrectKeyboard("SpecialMayus");
        }
        else if (StringCompare.IsEqual(obj.transform.name, "SpecialMinusSpecial"))
        {
            this.SearchCorrectKeyboard("SpecialMinus");
        }

        // The key's grandparent is taken to be the layout the key belongs to. That layout is
        // hidden by scaling it to zero, and this runs after the new layout has been scaled up. If
        // the pressed key's own layout matched the search, it would end up hidden.
        obj.transform.parent.transform.parent.transform.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Key the specified obj.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void Key(GameObject obj)
    {
        // Enter on the alias field moves focus to the next field down. Enter on the password field
        // submits the login. On any other field, or for any other key, the key's label text is
        // appended.
        if (StringCompare.IsEqual(this.input.name, "UIInputFieldAliasChild") && StringCompare.IsEqual(obj.name, "ENTERSpecial"))
        {
            this.Enter();
        }
        else if (StringCompare.IsEqual(this.input.name, "UIInputFieldPasswordChild") && StringCompare.IsEqual(obj.name, "ENTERSpecial"))
        {
            this.Enter(true);
        }
        else
        {
            // Appends the visible label of the key, so changing a label in the inspector also
            // changes the character that gets typed. A key whose label has been cleared by
            // ChangeImage appends nothing.
            this.input.GetComponent<InputField>().text += obj.transform.GetComponentInChildren<Text>().text;
        }
    }

    /// <summary>
    /// Delete this instance.
    /// </summary>
    public void Delete()
    {
        // Deleting on an empty field does nothing. Otherwise only the last character is removed,
        // whatever the caret position.
        if (this.input.GetComponent<InputField>().text.Length > 0)
        {
            this.input.GetComponent<InputField>().text = this.input.GetComponent<InputField>().text.Remove(this.input.GetComponent<InputField>().text.Length - 1, 1);
        }
    }

    /// <summary>
    /// Enter the specified pressButton.
    /// </summary>
    /// <param name="pressButton">If set to <c>true</c> press button.</param>
    private void Enter(bool pressButton = false)
    {
        // The next field is found through the Selectable's downward navigation, so the field order
        // follows the UI navigation setup, not the hierarchy order.
        Selectable nextSelectable = this.input.GetComponent<Selectable>().FindSelectableOnDown();

        if (pressButton)
        {
            if (this.sceneLoginMenuUIController != null)
            {
                this.sceneLoginMenuUIController.OnClickLogin();
            }
        }
        else if (nextSelectable != null)
        {
            InputField inputfield = nextSelectable.GetComponent<InputField>();
            if (inputfield != null)
            {
                // A synthetic pointer click opens the InputField for editing. Selecting it alone
                // would only highlight it.
                inputfield.OnPointerClick(new PointerEventData(this.system));
            }

            this.system.SetSelectedGameObject(nextSelectable.gameObject, new BaseEventData(this.system));

            // Later key presses now go to the newly focused field. When nothing lies below, the
            // input target stays the same.
            this.input = nextSelectable.gameObject;
        }
    }

    /// <summary>
    /// Searchs the correct keyboard.
    /// </summary>
    /// <param name="keyboardType">Keyboard type.</param>
    private void SearchCorrectKeyboard(string keyboardType)
    {
        // Only direct children are checked. Every child whose name ends with the given type is
        // shown, so "KeyboardMinus" also matches names such as "2KeyboardMinus".
        foreach (Transform child in transform)
        {
            // EndsWith is used because "SpecialMayus" and "KeyboardMayus" share a suffix but not a
            // whole name. A layout's name must end with exactly one of the types passed in.
            if (child.name.EndsWith(keyboardType))
            {
                child.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
        }
    }

    /// <summary>
    /// Sets the keyboard.
    /// </summary>
    private void SetKeyboard()
    {
        Button[] allChildButtons = this.GetComponentsInChildren<Button>();
        foreach (Button item in allChildButtons)
        {
            // A name without the "Special" suffix marks a plain character key. All function keys
            // must end in "Special" to be skinned as function keys.
            if (!item.name.EndsWith("Special"))
            {
                if (this.KeyOff != null)
                {
                    item.transform.GetComponent<Image>().sprite = this.KeyOff;
                }

                item.transform.GetComponentInChildren<Text>().color = this.KeyOffTextColor;
            }
            else if (item.name.StartsWith("ESPACIO"))
            {
                if (this.Space != null)
                {
                    item.transform.GetComponent<Image>().sprite = this.Space;
                }
            }
            else if (item.name.StartsWith("ENTER"))
            {
                if (this.EnterText)
                {
                    this.ChangeKey(item, this.EnterStr, this.EnterTextSize, this.EnterTextColor);
                }
                else
                {
                    this.ChangeImage(item, this.EnterImage);
                }

                // The enter-key background sprite is applied whether the enter key shows text or
                // an image.
                if (this.EnterKey != null)
                {
                    item.transform.GetComponent<Image>().sprite = this.EnterKey;
                }
            }
            else
            {
                // Each of these checks uses StartsWith on the key name, so the prefixes must not
                // overlap in unintended ways. "SpecialMayus" and "SpecialMinus" keys do not start
                // with "Mayus" or "Minus", so each gets only its own skin.
                if (item.name.StartsWith("QUIT"))
                {
                    if (this.QuitText)
                    {
                        this.ChangeKey(item, this.QuitStr, this.QuitTextSize, this.KeyQuitTextColor);
                    }
                    else
                    {
                        this.ChangeImage(item, this.QuitImage);
                    }
                }

                if (item.name.StartsWith("DELETE"))
                {
                    if (this.DeleteText)
                    {
                        this.ChangeKey(item, this.DeleteStr, this.DeleteTextSize, this.KeyDeleteTextColor);
                    }
                    else
                    {
                        this.ChangeImage(item, this.DeleteImage);
                    }
                }

                if (item.name.StartsWith("Minus"))
                {
                    if (this.MinusText)
                    {
                        this.ChangeKey(item, this.MinusStr, this.MinusTextSize, this.KeyMinusTextColor);
                    }
                    else
                    {
                        this.ChangeImage(item, this.MinusImage);
                    }
                }

                if (item.name.StartsWith("Mayus"))
                {
                    if (this.MayusText)
                    {
                        this.ChangeKey(item, this.MayusStr, this.MayusTextSize, this.KeyMayusTextColor);
                    }
                    else
                    {
                        this.ChangeImage(item, this.MayusImage);
                    }
                }

                if (item.name.StartsWith("123Special"))
                {
                    if (this.NumbersText)
                    {
                        this.ChangeKey(item, this.NumbersStr, this.NumbersTextSize, this.KeyNumbersTextColor);
                    }
                    else
                    {
                        this.ChangeImage(item, this.NumbersImage);
                    }
                }

                if (item.name.StartsWith("2Minus"))
                {
                    if (this.abc2Text)
                    {
                        this.ChangeKey(item, this.abc2Str, this.abc2TextSize, this.KeyAbc2TextColor);
                    }
                    else
                    {
                        this.ChangeImage(item, this.abc2Image);
                    }
                }

                if (item.name.StartsWith("SpecialMayus"))
                {
                    if (this.SpecialMayusText)
                    {
                        this.ChangeKey(item, this.SpecialMayusStr, this.SpecialMayusTextSize, this.KeySpecialMayusTextColor);
                    }
                    else
                    {
                        this.ChangeImage(item, this.SpecialMayusImage);
                    }
                }

                if (item.name.StartsWith("SpecialMinus"))
                {
                    if (this.SpecialMinusText)
                    {
                        this.ChangeKey(item, this.SpecialMinusStr, this.SpecialMinusTextSize, this.KeySpecialMinusTextColor);
                    }
                    else
                    {
                        this.ChangeImage(item, this.SpecialMinusImage);
                    }
                }

                // The SpecialOff background is set after the label choice and applies to every
                // function key except the space and enter keys.
                if (this.SpecialOff != null)
                {
                    item.transform.GetComponent<Image>().sprite = this.SpecialOff;
                }
            }
        }

        if (this.KeyboardBackground != null)
        {
            this.GetComponent<Image>().sprite = this.KeyboardBackground;
        }
    }

    /// <summary>
    /// Changes the key.
    /// </summary>
    /// <param name="b">The Button.</param>
    /// <param name="text">Text.</param>
    /// <param name="size">Size.</param>
    /// <param name="color">Color.</param>
    private void ChangeKey(Button b, string text, int size, Color color)
    {
        // Only children named exactly "Text" and "Image" are changed. A key that lacks either
        // child is skipped silently.
        foreach (Transform child in b.transform)
        {
            if (StringCompare.IsEqual(child.name, "Text"))
            {
                child.GetComponent<Text>().text = text;
                // Sets the best-fit upper bound, not a fixed font size, so the label can still
                // shrink to fit the key.
                child.GetComponent<Text>().resizeTextMaxSize = size;
                child.GetComponent<Text>().color = color;
            }

            if (StringCompare.IsEqual(child.name, "Image"))
            {
                // Hides the icon so the text label is the only thing shown.
                child.GetComponent<Image>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Changes the image.
    /// </summary>
    /// <param name="b">The Button.</param>
    /// <param name="sprite">Sprite.</param>
    private void ChangeImage(Button b, Sprite sprite)
    {
        foreach (Transform child in b.transform)
        {
            if (StringCompare.IsEqual(child.name, "Text"))
            {
                // Clearing the label also means that pressing this key through Key would append an
                // empty string.
                child.GetComponent<Text>().text = string.Empty;
            }

            if (StringCompare.IsEqual(child.name, "Image"))
            {
                child.GetComponent<Image>().sprite = sprite;
            }
        }
    }
}
