/*
 * Moves a hook horizontally back and forth between two screen limits, with each leg's duration
 * taken from the level's current difficulty, and lets the player place a chip on a panel.
 * SetGanchoContent stops the loop, sends the hook back to its start point, and after timeDisappear
 * attaches the chip to markerChip. It then enables the electric effect and the place button and
 * restarts the loop. OnClickButtonColocar hands the attached chip to the panel. isBusy is true
 * while the hook is stopping or receiving content.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MaquinaSeleccionMates4 : MonoBehaviour {
    public Level1Mates4 lvl;

    public GameObject movingGancho;
    public GameObject electricEffect;

    float initialPositionX;
    Vector2 minAndMaxX;

    float timeDisappear = 0.75f;
    public float actualDifficulty;

    public GameObject markerChip; //Lugar donde se deposita un chip

    public GameObject controlsCanvasPrefab;
    GameObject controlsCanvas;

    public Button botonQuitar;
    public Button botonPoner;

    Coroutine resettingMachine;

    public bool isBusy;
    public ItemControllerMates4 itemActual;

	// Use this for initialization
	void Start () {

        initialPositionX = movingGancho.transform.position.x;
        // x is the left limit and y the right limit, at 5% and 95% of the viewport converted
        // through "fondo_level".
        minAndMaxX = new Vector2(UtilsCustom.getInstance().ScreenPositionVP(0.05f, 0f, "fondo_level").x, UtilsCustom.getInstance().ScreenPositionVP(0.95f, 0f, "fondo_level").x);

        controlsCanvas = Instantiator.getInstance().InstantiateObject(controlsCanvasPrefab);

        botonQuitar = GameObject.Find("BotonReset").GetComponent<Button>();
        botonQuitar.GetComponent<Image>().enabled = false;
        botonQuitar.interactable = false;

        botonPoner = GameObject.Find("BotonColocar").GetComponent<Button>();
        botonPoner.onClick.AddListener(delegate { OnClickButtonColocar(); });
        botonPoner.interactable = false;

        isBusy = false;
    }


    public void Initialize(Level1Mates4 newLevel)
    {
        lvl = newLevel;
    }

    public void InitMachine()
    {
        LeanTween.cancel(movingGancho);
        // The hook first slides to the left limit so that RestartMachine always begins its cycle
        // from there.
        LeanTween.moveX(movingGancho, minAndMaxX.x, timeDisappear).setOnComplete(this.RestartMachine);
    }

    void RestartMachine()
    {
        // Difficulty is reread on every cycle and used as seconds per leg, so a value of 2 gives 2
        // s right, 2 s left and a 4 s cycle.
        actualDifficulty = lvl.getActualDifficulty();

        isBusy = false;
        LeanTween.cancel(movingGancho);
        LeanTween.moveX(movingGancho, minAndMaxX.y, actualDifficulty);
        LeanTween.moveX(movingGancho, minAndMaxX.x, actualDifficulty).setDelay(actualDifficulty).setOnComplete(this.RestartMachine);
    }

    //Stop the machine and send the gancho back to the start point
    public void StopMachine(bool destroyItem = false)
    {
        isBusy = true;
        LeanTween.cancel(movingGancho);
        // isBusy stays true until the hook reaches initialPositionX, and destroyItem only takes
        // effect at that moment.
        LeanTween.moveX(movingGancho, initialPositionX, timeDisappear).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => {
            if (itemActual != null && destroyItem)
            {
                Destroy(itemActual.gameObject);
            }
            isBusy = false;
        });
    }

    public void SetGanchoContent(GameObject contentGameObject, bool removable = true)
    {
        isBusy = true;
        // Cancelling the pending wait stops an earlier chip from being attached, and that earlier
        // item is returned to its position first.
        if (resettingMachine != null)
        {
            StopCoroutine(resettingMachine);
        }
        if (itemActual != null)
        {
            itemActual.RestartPosition();
        }
        StopMachine();

        itemActual = contentGameObject.GetComponent<ItemControllerMates4>();

        // The wait equals timeDisappear, so the chip attaches once the hook has returned.
        resettingMachine = StartCoroutine(WaitToConfirmGanchoContent(contentGameObject, timeDisappear));
    }

    IEnumerator WaitToConfirmGanchoContent(GameObject contentGameObject, float secs)
    {
        yield return new WaitForSeconds(secs);
        LeanTween.cancel(contentGameObject);    //cancels the last position
        contentGameObject.transform.SetParent(markerChip.transform);
        contentGameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        contentGameObject.transform.localScale = new Vector3(1, 1, 1);

        electricEffect.SetActive(true);

        botonPoner.interactable = true;

        InitMachine();
    }

    /// <summary>
    /// Nothing changes unless the level is not waiting, the marker holds a chip, and PushChip
    /// returns true.
    /// </summary>
    public void OnClickButtonColocar()
    {
        //Esta función sirve para aportar el chip al panel

        if (lvl.waitToFinish == false && markerChip.transform.childCount > 0 && markerChip.transform.GetChild(0).GetComponent<ItemControllerMates4>().PushChip())
        {
            electricEffect.SetActive(false);
            botonPoner.interactable = false;
            itemActual = null;
        }
    }

    private void OnDestroy()
    {
        if (controlsCanvas != null)
        {
            Destroy(controlsCanvas);
        }
    }
}
