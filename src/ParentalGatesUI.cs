using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Criar o Parental gates(pergunta de segurança) para IOS
/// </summary>

public class ParentalGatesUI : MonoBehaviour {
	//Instance
	private static GameObject gParentalGatesUI;
	/// <summary>
	/// Looks the gate up by name, and otherwise loads the prefab and renames it so later lookups
	/// match. Returns null if the object has no ParentalGatesUI.
	/// </summary>
	public static ParentalGatesUI getInstance(){
		if (gParentalGatesUI == null){
			gParentalGatesUI = GameObject.Find("CanvasControllerParentalGates");
			if (gParentalGatesUI == null){
				gParentalGatesUI = Instantiate(Resources.Load("Prefabs/General/CanvasControllerParentalGates"), Vector3.zero, Quaternion.identity) as GameObject;
				gParentalGatesUI.name = "CanvasControllerParentalGates";
			}
		}
		return gParentalGatesUI.GetComponent<ParentalGatesUI>();
	}

	[System.Serializable]
	public class Codes{
		public string text;
		public int number;
	}
	public string questionAnswer;
	public Text textQuestion;
	public string resultAnswer;
	public string resultAnswerUser;
	public int positionNumber;
	private ParentalGatesUIInterface parentalGatesUIInterface;
	public List<Codes> myListCodes = new List<Codes>();
	public List<Text> myListTextAnswers = new List<Text>();
	private int operation;
	private GameObject GETouchBlock;
	private GameObject geSoundManagerBackGround;

	void Start(){
		geSoundManagerBackGround = GameObject.Find("SoundManagerBackGround");
	}
	
	/// <summary>
	/// Start the control parental gates.
	/// </summary>
	/// <param name="parentalGatesUIInterfaceAux">Parental gates user interface interface.</param>
	/// <param name="OperationAux">Si es 100 = Comprar.</param>
	/// <param name="OperationAux">Si es 101 = Compartir.</param>
	/// <param name="OperationAux">Si es 102 = Ayudar.</param>
	/// <param name="OperationAux">Si es 0 = Vivo.</param>
	/// <param name="OperationAux">Si es 1 = Derecha.</param>
	public void StartControlParentalGates(ParentalGatesUIInterface parentalGatesUIInterfaceAux, int OperationAux, bool force = false){
		// Without iOS or force, success (1) is reported at once and the gate destroys itself
		// without asking a question or locking the screen.
		if (Application.platform == RuntimePlatform.IPhonePlayer || force){
			// Guarda la operacion para retornar el resultado
			operation = OperationAux;

			//animacion del panelque contiene el texto
			Transform transformAnimation = textQuestion.transform.parent;
			Vector3 transformOriginal = transformAnimation.localScale;
			// The panel is shrunk to 0.8 and then punched back to its original scale over one
			// second.
			transformAnimation.transform.localScale = transformAnimation.localScale * 0.8f;
			LeanTween.scale(transformAnimation.GetComponent<RectTransform>(),transformOriginal,1.0f).setEase(LeanTweenType.punch);

			// Guarda la instancia del objeto que hará la operacion y me devolverá el valor
			this.parentalGatesUIInterface = parentalGatesUIInterfaceAux;
			
			// Crea el question
			CreateQuestion();
			
			// Bloquear la pantalla
			LockScreen();
		}else{
			// Devuelve si paso el parental gates
			parentalGatesUIInterfaceAux.RequestParentalGates(1,OperationAux);
			// The static is cleared so the next getInstance does not return this object while it
			// is being destroyed.
			gParentalGatesUI=null;
			Destroy(gameObject);
		}	
	}
	
	/// <summary>
	/// Cria  aleatoriamente as perguntas
	/// </summary>
	void CreateQuestion(){
		questionAnswer = "";
		resultAnswer = "";
		for (int i = 0; i < myListTextAnswers.Count; i++){
			// Each slot's digit is an index into myListCodes. Picks 2, 0, 5 give "205" and show
			// those entries' texts. At least one code is required. More than ten codes would make
			// some indices two characters long.
			int number = Random.Range(0, myListCodes.Count);
			resultAnswer += number;
			if (i != 0){
				questionAnswer += ", "+myListCodes[number].text;
			}else{
				questionAnswer += myListCodes[number].text;
			}
		}

		textQuestion.text = questionAnswer;
	}

	/// <summary>
	/// Bloquear a pantalla, evita outras interações até terminar o problema ()
	/// </summary>
	void LockScreen(){
		// Only one block is made, and later calls reuse it. It needs Camera.main to exist.
		if (GETouchBlock == null){
			GETouchBlock = Instantiate(Resources.Load("Prefabs/General/GETouchBlock"), Vector3.zero, Quaternion.identity) as GameObject;
			GETouchBlock.name = "GETouchBlock";
			GETouchBlock.transform.parent = Camera.main.transform;
			GETouchBlock.transform.localPosition = new Vector3(0f, 0f, 1.554648f);
		}
	}	

	/// <summary>
	/// Devolve a pantalla
	/// </summary>
	void UnlockScreen(){
		if (GETouchBlock != null){
			Destroy(GETouchBlock);
		}
		// This also destroys the gate itself. Destroy is deferred, so code after the call still
		// runs this frame.
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Chama os botoes se é correto, se não é correto limpa os dados e cria uma nova pergunta
	/// </summary>
	/// <param name="number">Number.</param>
	public void OnClickButtonNumber(int number){
		if (geSoundManagerBackGround != null){
			geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Siguiente");
		}
		// Presses after every slot is filled are ignored.
		if (resultAnswerUser.Length != resultAnswer.Length){
			myListTextAnswers[positionNumber].text = number.ToString();
			resultAnswerUser += number.ToString();
			positionNumber++;
		}
		
		// The answer is checked only once it is full. A wrong answer clears the input and asks a
		// new question while the screen stays locked.
		if (resultAnswerUser.Length == resultAnswer.Length){
			if (resultAnswerUser.Equals(resultAnswer)){
				// Devuelve si paso el parental gates
				parentalGatesUIInterface.RequestParentalGates(1,operation);

				// Unlock
				UnlockScreen();
			}else{
				// Alerta error
				MenuAlertsUI.getInstance().ShowAlert(LTController.getInstance().getText("alertErrorParentalGate"), null, -1, false, "");

				// Borrar datos
				ClearDataUser();

				//Create new question
				CreateQuestion();
			}
		}
	}

	/// <summary>
	/// Botão borrar
	/// </summary>
	public void OnClickButtonClear(){
		if (geSoundManagerBackGround != null){
			geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Siguiente");
		}
		ClearDataUser();
	}

	/// <summary>
	/// Borrar dados desejo
	/// </summary>
	void ClearDataUser(){
		// Resetting positionNumber sends the next digit to the first slot.
		positionNumber = 0;
		resultAnswerUser = "";
		foreach (Text num in myListTextAnswers){
			num.text = "";
		}
	}
	
	/// <summary>
	/// Não Quero fazer é uma maldade
	/// </summary>
	public void OnClickButtonExit(){
		// Exit reports -1 as the result, with the stored operation.
		if (geSoundManagerBackGround != null){
			geSoundManagerBackGround.GetComponent<AudioManager>().PlayFX("Siguiente");
		}
		// Unlock
		UnlockScreen();

		// Devuelve si no paso el parental gates
		parentalGatesUIInterface.RequestParentalGates(-1,operation);
	}
}
