using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level controller of Ingles3c: the question names animals; each answer is an animal standing on a
/// mark ("Mark0", "Mark1", ...), and the player drags the right ones into the van (its trigger,
/// VanTriggerIngles3c, reports each animal). A wrong animal jumps back to its mark; once every right
/// animal is in, the van drives off with them and comes back for the next question.
/// </summary>
public class LevelControllerIngles3c : LevelController
{
	[Header("PROGRESSBAR")]
	public GameObject progressBarTimerGame;
	private GameObject GEInstantiateProgressBarTimerGame;

	[Header("AUDIOS")]
	public AudioManager AudioManager;
	public AudioClip hitSound;
	public AudioClip failSound;
	public AudioClip gameMusic;
	// one sound per animal template, played under the animal's name
	public AudioClip[] animalSounds;

	[Header("EFFECTS GAME")]
	public GameObject GEEffectRightAnswer;
	public GameObject GEEffectFailAnswer;

	[Header("LIVES")]
	public GameObject GEHeartController;
	private GameObject GEInstantiateHeartController;

	[Header("SPECIFIC GAME")]
	// animals named "<Animal>Ingles3c"; an answer takes the first template whose name holds its text
	public GameObject[] animalTemplates;
	// true while the van drives, so animals out of the screen are not put back meanwhile
	public bool moving;

	private GameObject geVan;
	private Vector3 vanPosition;
	// the animals of the question, by answer index
	private List<GameObject> geAnimals = new List<GameObject>();
	private int rightAnimals;

	private AudiosInglesResourcesController englishController;

	[Header("JUGADAS")]
	private List<JugadaRespuestasGeneral> actualJugadaRespuestas = new List<JugadaRespuestasGeneral>();

	public override void Start()
	{
		base.Start();

		StartOrthographicCamera(UtilsCustom.getInstance().GetBackgroundGame("fondo_level"), true);

		LoadQuestions();

		GEInstantiateProgressBarTimerGame = Instantiate(progressBarTimerGame);
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().Level = gameObject;

		if (!level5Bonus)
		{
			GEInstantiateHeartController = Instantiate(GEHeartController);
			GEInstantiateHeartController.transform.parent = gameObject.transform;
			GEInstantiateHeartController.GetComponent<HeartsController>().levelcontroller = this;
		}

		LoadSounds();

		// The van is the grandparent of its trigger, where the trigger puts the animals it takes.
		VanTriggerIngles3c vanTrigger = FindObjectOfType<VanTriggerIngles3c>();
		vanTrigger.lvl = this;
		geVan = vanTrigger.transform.parent.parent.gameObject;
		vanPosition = geVan.transform.position;

		KeyListener.StartKeyListener();
		move = Random.Range(0, actualJugadaRespuestas.Count);
		englishController = Camera.main.gameObject.GetComponent<AudiosInglesResourcesController>();

		StartCoroutine(WaitForStartSecuencialSpeak(0.5f));
	}

	void LoadQuestions()
	{
		// Levels 1 to 4 each have their questions; level 5 mixes them.
		if (level == 5)
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { 1, 2, 3, 4 }, loadCustomQuestion);
		}
		else
		{
			actualJugadaRespuestas = JugadasLevelsGeneral.getInstance().LevelMoves(new int[] { level }, loadCustomQuestion);
		}
	}

	IEnumerator WaitForStartSecuencialSpeak(float sec)
	{
		yield return new WaitForSeconds(sec);
		startGame = true;
		SetAnswers(actualJugadaRespuestas[move]);
		SetQuestion(actualJugadaRespuestas[move].pregunta);
		if (level5Bonus)
		{
			ContinueGameTime();
		}
	}

	public override void Update()
	{
		if (!waitToFinish)
		{
			base.Update();
		}
	}

	void SetQuestion(string pregunta)
	{
		menuGames.menuGamesPanelGame.SetTextQuestion(pregunta);
		englishController.startAudio(actualJugadaRespuestas[move].preguntaaudio.ToString());
	}

	/// <summary>
	/// Puts answer i on mark i as the animal it names; answerIndex is the answer, animalIndex the
	/// template.
	/// </summary>
	void SetAnswers(JugadaRespuestasGeneral jugada)
	{
		geAnimals = new List<GameObject>();
		rightAnimals = 0;
		for (int i = 0; i < jugada.respuestas.Count; i++)
		{
			int animalIndex = 0;
			for (int j = animalTemplates.Length - 1; j >= 0; j--)
			{
				if (animalTemplates[j].name.ToUpper().Contains(jugada.respuestas[i].ToString().ToUpper()))
				{
					animalIndex = j;
				}
			}

			GameObject mark = GameObject.Find("Mark" + i);
			GameObject animal = Instantiator.getInstance().InstantiateObjectAsChildrenAtPosition(animalTemplates[animalIndex], mark, mark.transform.position);
			animal.GetComponent<AnswerControllerIngles3c>().lvlController = this;
			animal.GetComponent<AnswerControllerIngles3c>().answerIndex = i;
			animal.GetComponent<AnswerControllerIngles3c>().animalIndex = animalIndex;

			DraggableIngles3c draggable = animal.GetComponentInChildren<DraggableIngles3c>();
			draggable.lvl = this;
			draggable.initPos = draggable.transform.position;
			draggable.initScale = draggable.transform.localScale;
			draggable.transform.localScale = Vector3.zero;
			draggable.Init(true);

			geAnimals.Add(animal);
		}
	}

	/// <summary>
	/// An animal got into the van. The question is solved once every right animal is in.
	/// </summary>
	public void CheckAnswers(int answerIndex, int animalIndex)
	{
		GameObject animal = geAnimals[answerIndex];
		if (actualJugadaRespuestas[move].indicerespuestacorrecta.Contains(answerIndex))
		{
			AudioManager.PlayFX(AnimalName(animalTemplates[animalIndex]));
			AudioManager.PlayFX("Hit");
			Instantiate(GEEffectRightAnswer, animal.transform.position, Quaternion.identity);
			rightAnimals++;
			if (rightAnimals == actualJugadaRespuestas[move].indicerespuestacorrecta.Count)
			{
				RightPosition(animal);
			}
		}
		else
		{
			FailExercise(animal);
		}
	}

	public override void RightPosition(GameObject animal = null)
	{
		base.RightPosition(animal);
		PauseGameTime(level5Bonus);
		NextExercise(true);
		englishController.startAudio(actualJugadaRespuestas[move].respuestasaudios[actualJugadaRespuestas[move].indicerespuestacorrecta[0]].ToString());
		StartCoroutine(VanLeaves());
	}

	/// <summary>
	/// The van drives off the right of the screen with the animals, the question's animals are
	/// removed, and the van drives back in.
	/// </summary>
	IEnumerator VanLeaves()
	{
		moving = true;
		LeanTween.moveX(geVan, UtilsCustom.getInstance().ScreenPositionVP(1.5f, 0.5f, "fondo_level").x, 1.5f).setEase(LeanTweenType.easeInQuad);
		yield return new WaitForSeconds(1.5f);
		RemoveAnimals();
		geVan.transform.position = new Vector3(UtilsCustom.getInstance().ScreenPositionVP(-0.5f, 0.5f, "fondo_level").x, vanPosition.y, vanPosition.z);
		LeanTween.move(geVan, vanPosition, 1f).setEase(LeanTweenType.easeOutQuad);
		yield return new WaitForSeconds(1f);
		moving = false;
		StartCoroutine(WaitForStartContinueExercise(0f));
	}

	void RemoveAnimals()
	{
		foreach (GameObject animal in geAnimals)
		{
			if (animal != null)
			{
				Instantiator.getInstance().DestroyGameObject(animal, 0);
			}
		}
		geAnimals.Clear();
	}

	public override void FailExercise(GameObject animal)
	{
		AudioManager.PlayFX("Fail");
		Instantiate(GEEffectFailAnswer, animal.transform.position, Quaternion.identity);
		if (GEInstantiateHeartController != null)
		{
			GEInstantiateHeartController.GetComponent<HeartsController>().RemoveLive();
		}
		base.FailExercise(animal);
		StartCoroutine(BackToMark(animal, animal.GetComponent<AnswerControllerIngles3c>().answerIndex));
	}

	/// <summary>
	/// A wrong animal vanishes from the van and grows again on its mark.
	/// </summary>
	IEnumerator BackToMark(GameObject animal, int answerIndex)
	{
		DraggableIngles3c draggable = animal.GetComponentInChildren<DraggableIngles3c>();
		draggable.Disappear(true);
		yield return new WaitForSeconds(1.2f);
		animal.transform.parent = GameObject.Find("Mark" + answerIndex).transform;
		draggable.GetComponent<Animator>().enabled = true;
		draggable.Init(true);
	}

	public override void NextExerciseBonus5Level(bool timeout, bool excersiceRight)
	{
		base.NextExerciseBonus5Level(timeout, excersiceRight);
		if (timeout)
		{
			PauseGameTime(false);
			base.NextExercise(false);
			Vibrate();
			StartCoroutine(VanLeaves());
		}
		GEInstantiateProgressBarTimerGame.GetComponent<ProgressBarTimerGameController>().ResetProgressTime();
		PauseGameTime(false);
	}

	IEnumerator WaitForStartContinueExercise(float sec)
	{
		yield return new WaitForSeconds(sec);
		if (!level5Bonus && exerciseNow == exercise)
		{
			startGame = true;
		}
		else
		{
			StartCoroutine(WaitForNextMoving(0.5f));
		}
	}

	IEnumerator WaitForNextMoving(float sec)
	{
		yield return new WaitForSeconds(sec);
		ContinueGameTime();
		NextMoving();
	}

	void NextMoving()
	{
		actualJugadaRespuestas.RemoveAt(move);
		if (actualJugadaRespuestas.Count == 0)
		{
			LoadQuestions();
		}
		move = Random.Range(0, actualJugadaRespuestas.Count);
		SetAnswers(actualJugadaRespuestas[move]);
		SetQuestion(actualJugadaRespuestas[move].pregunta);
	}

	public override void ExitGame()
	{
		AudioManager.Destroy();
		Destroy(GEInstantiateProgressBarTimerGame);
		Destroy(GEInstantiateHeartController);
		Instantiator.getInstance().DestroyAllGameObjects();
		StopOrthographicCamera();
		base.ExitGame();
	}

	public override string getPlayDescription()
	{
		return actualJugadaRespuestas[move].ToString();
	}

	// "CatIngles3c" is the cat: its sound and animator triggers go by "Cat".
	string AnimalName(GameObject template)
	{
		return template.name.Substring(0, template.name.IndexOf("Ingles3c"));
	}

	void LoadSounds()
	{
		AudioManager = GameObject.Find("_AudioManager").GetComponent<AudioManager>();
		AudioManager.AddFX("Fail", failSound, 1f);
		AudioManager.AddFX("Hit", hitSound, 1f);
		for (int i = 0; i < animalTemplates.Length && i < animalSounds.Length; i++)
		{
			AudioManager.AddFX(AnimalName(animalTemplates[i]), animalSounds[i], 1f);
		}
		AudioManager.AddMusica(gameMusic);
		AudioManager.PlayMusica();
	}
}
