/*
 * Runs a machine of three conveyor lanes, each spawning ingredients of one type with weight
 * values. The player drops these into holes, and AddIngredientValue adds each weight to its type's
 * running total. SetGoalValues must be called before StartPizzomatic, because StartScreens shows
 * the goals and NextType and GetPosibleValueForType compare against them. Spawning is a
 * self-restarting coroutine chain that StopPizzomatic ends with StopAllCoroutines. A lane stops
 * when its total equals its goal exactly. Overshooting or a bad ingredient calls FailSequence, and
 * matching all three goals calls WinSequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class PizzomaticControllerMatematicas4b : MonoBehaviour
{

	private LevelControllerMatematicas4b lvlController;

	public TextMesh[] textMeshCurrentQuantity;
	public TextMesh[] textMeshGoalQuantity;

	/// <summary>
	/// One goal per type, indexed by type; assigned by reference from SetGoalValues.
	/// </summary>
	private float[] goalQuantities;
	private float[] currentQuantities;

	public GameObject[] foodTemplates;
	public Transform[] foodGenerationPoints;
	public Transform[] carouselsList;
	public HoleControllerMatematicas4b[] holes;
	/// <summary>
	/// Ingredients spawned and not yet removed; RemoveIngredient drops entries as ingredients
	/// leave.
	/// </summary>
	private List<GameObject> instantiatedFood;

	public GameObject fxError;

	/// <summary>
	/// Pool of weights an ingredient may carry; duplicates make those values more likely to be
	/// drawn.
	/// </summary>
	private List<float> posibleValues = new List<float>();

	void Start()
	{
		lvlController = GameObject.Find("Level").GetComponent<LevelControllerMatematicas4b>();
		this.instantiatedFood = new List<GameObject>();
		if (!lvlController.IsDeliveryLevel())
		{
			lvlController.AudioManager.SetToggle("Mecanic", true);
			lvlController.AudioManager.SetToggle("Electricity", true);
		}
		for (var i = 0; i < textMeshCurrentQuantity.Length; i++)
		{
			textMeshCurrentQuantity[i].color = Color.red;
			textMeshCurrentQuantity[i].text = "0,0 kg";
			textMeshGoalQuantity[i].color = Color.white;
			textMeshGoalQuantity[i].text = "0,0 kg";
		}
	}

	public void SetGoalValues(float[] values)
	{
		this.goalQuantities = values;
	}

	public void StartPizzomatic()
	{
		StartHoles(true);
		StartScreens();
		SetPosibleValues();
		StartConveyors();

		// The error particles are switched off at each start, since BreakPizzomatic leaves them
		// emitting.
		var cols = fxError.GetComponent<ParticleSystem>().emission;
		cols.enabled = false;
		foreach (Transform child in fxError.transform)
		{
			cols = child.GetComponent<ParticleSystem>().emission;
			cols.enabled = false;
		}

		// A higher ingredient speed shortens the gap: a draw of 2.0 with actualSpeedIngredient 2
		// gives 1 second. The first spawn is type 0 on lane 0, and every later spawn reuses this
		// same delay.
		var randomDelay = UnityEngine.Random.Range(1.5f, 2.5f);
		randomDelay = randomDelay / lvlController.actualSpeedIngredient;
		StartCoroutine(InstantiateIngredient(0, 0, randomDelay));
	}

	private void StartConveyors()
	{
		foreach (Transform conveyor in this.carouselsList)
		{
			conveyor.GetComponent<ConveyorMatematicas4b>().ActivateWithDelay(UnityEngine.Random.Range(0.1f, 0.5f));
		}
	}

	public void StopPizzomatic()
	{
		// Iterating from the end keeps indices valid if destroying an ingredient removes it from
		// instantiatedFood.
		for (var i = instantiatedFood.Count - 1; i >= 0; i--)
		{
			var f = instantiatedFood[i];
			if (f)
			{
				f.GetComponent<IngredientControllerMatematicas4b>().DestroyIngredient();
			}
		}
		StartHoles(false);
		this.StopAllCoroutines();
		this.MoveVeryFastToBridge();
	}

	private void StopSingleLane(int carousel)
	{
		for (var i = instantiatedFood.Count - 1; i >= 0; i--)
		{
			var f = instantiatedFood[i];
			if (f != null && f.GetComponent<IngredientControllerMatematicas4b>() != null && f.GetComponent<IngredientControllerMatematicas4b>().actualCarousel == carousel)
			{
				// Freezes the ingredients already on this lane so nothing more arrives once its
				// goal is met.
				LeanTween.cancel(f);
			}
		}
		carouselsList[carousel].GetComponent<ConveyorMatematicas4b>().Disable();
	}
	public void BreakPizzomatic(float typeId)
	{
		for (var i = 0; i < textMeshCurrentQuantity.Length; i++)
		{
			// typeId is a float compared with the int lane index, so only a whole-number id marks
			// a screen.
			if (typeId == i)
			{
				textMeshCurrentQuantity[i].color = Color.red;
				textMeshCurrentQuantity[i].text = "¡ERROR!";
			}
		}
		var cols = fxError.GetComponent<ParticleSystem>().emission;
		cols.enabled = true;
		foreach (Transform child in fxError.transform)
		{
			cols = child.GetComponent<ParticleSystem>().emission;
			cols.enabled = true;
		}
		this.StopPizzomatic();
	}

	public void AddIngredientValue(int type, float value, GameObject hole)
	{
		this.currentQuantities[type] += value;
		// Rounding to three decimals absorbs float drift, so 1.2 + 0.3 stores 1.5 and can equal a
		// goal of 1.5 exactly.
		this.currentQuantities[type] = (float) Math.Round(currentQuantities[type],3);
		// Shown with a decimal comma, e.g. 1.5 becomes "1,5 kg".
		textMeshCurrentQuantity[type].text = (this.currentQuantities[type].ToString()).Replace('.', ',') + " kg";

		if (this.currentQuantities[type] == this.goalQuantities[type])
		{
			StopSingleLane(type);
			textMeshCurrentQuantity[type].color = Color.green;
		}
		else
		{
			textMeshCurrentQuantity[type].color = Color.yellow;
		}

		var monitorGoal = textMeshCurrentQuantity[type].transform.parent.gameObject;
		var monitorGoalScale = monitorGoal.transform.localScale;
		LeanTween.scale(monitorGoal, monitorGoalScale * 1.2f, 0.15f).setOnComplete(() =>
		{
			LeanTween.scale(monitorGoal, monitorGoalScale, 0.15f);
		});

		// The overshoot check is separate from the equality branch above, so an overshooting value
		// still turns the screen yellow before FailSequence runs.
		if (this.currentQuantities[type] > this.goalQuantities[type])
		{
			this.lvlController.FailSequence(hole);
		}

		if (this.Win())
		{
			this.lvlController.WinSequence(hole);
		}
	}

	public void AddedBadIngredient(GameObject hole)
	{
		this.lvlController.FailSequence(hole);
	}

	public void RemoveIngredient(GameObject ingredient)
	{
		if (SystemConfig.getInstance().ModeDebug)
		{
			Debug.Log("RemoveIngredient " + ingredient.name);
		}
		this.instantiatedFood.Remove(ingredient);
	}

	IEnumerator InstantiateIngredient(int type, int carousel, float delay)
	{
		yield return new WaitForSeconds(delay);
		// A disabled lane still keeps the chain alive: it just skips spawning this time.
		if (carouselsList[carousel].GetComponent<ConveyorMatematicas4b>().isActive)
		{
			var newIngredient = Instantiator.getInstance().InstantiateObjectAtPosition(foodTemplates[type], foodGenerationPoints[carousel].position);
			newIngredient.GetComponent<IngredientControllerMatematicas4b>().value = GetPosibleValueForType(type);
			newIngredient.GetComponent<IngredientControllerMatematicas4b>().actualCarousel = carousel;
			instantiatedFood.Add(newIngredient);
		}
		var newTypeIngredient = NextType();
		// The chosen type is also passed as the lane, so type i always spawns on lane i, and only
		// lanes whose goals are not yet met are picked.
		StartCoroutine(InstantiateIngredient(newTypeIngredient, newTypeIngredient, delay));
	}

	private float GetPosibleValueForType(int type)
	{
		var r = 0;
		var value = 0.0f;
		// Draws from a copy without replacement until a value fits in the remaining amount,
		// rounded to two decimals. With 0.25 remaining, 0.3 is rejected and 0.2 accepted. If the
		// copy runs out, the last value drawn is returned even if it is too large.
		var p = new List<float>(this.posibleValues);
		do
		{
			r = UnityEngine.Random.Range(0, p.Count);
			value = p[r];
			p.RemoveAt(r);
		} while (value > (float)Math.Round((this.goalQuantities[type] - this.currentQuantities[type]), 2) && p.Count > 0);
		return value;
	}

	private int NextType()
	{
		var posibleTypes = new List<int>();
		// Fixed at three types, matching the three-element currentQuantities set by StartScreens.
		for (var i = 0; i < 3; i++)
		{
			if (currentQuantities[i] != this.goalQuantities[i])
			{
				posibleTypes.Add(i);
			}
		}
		// Falls back to type 0 when every goal is met.
		return posibleTypes.Count > 0 ? posibleTypes[UnityEngine.Random.Range(0, posibleTypes.Count)] : 0;
	}

	private void StartScreens()
	{
		// Resets every total to zero; this must happen before any ingredient reports a value.
		this.currentQuantities = new float[3];
		for (var i = 0; i < textMeshCurrentQuantity.Length; i++)
		{
			this.currentQuantities[i] = 0.0f;
			textMeshCurrentQuantity[i].color = Color.red;
			textMeshCurrentQuantity[i].text = "0,0 kg";

			textMeshGoalQuantity[i].color = Color.white;
			textMeshGoalQuantity[i].text = (this.goalQuantities[i].ToString()).Replace('.', ',') + " kg";
		}
	}

	private void StartHoles(bool start)
	{
		foreach (var h in this.holes)
		{
			h.ActivateHole(start);
		}
	}

	private bool Win()
	{
		for (var i = 0; i < this.currentQuantities.Length; i++)
		{
			if (this.currentQuantities[i] != this.goalQuantities[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Three copies of 0.1 to 0.8 (without 0.4), plus hundredths when the current move's tipo is 4,
	/// so finer goals can be reached.
	/// </summary>
	private void SetPosibleValues()
	{
		this.posibleValues.Clear();
		this.posibleValues.Add(0.1f); this.posibleValues.Add(0.2f); this.posibleValues.Add(0.3f);
		this.posibleValues.Add(0.5f); this.posibleValues.Add(0.6f);
		this.posibleValues.Add(0.7f);
		this.posibleValues.Add(0.8f);
		this.posibleValues.Add(0.1f); this.posibleValues.Add(0.2f); this.posibleValues.Add(0.3f);
		this.posibleValues.Add(0.5f); this.posibleValues.Add(0.6f);
		this.posibleValues.Add(0.7f);
		this.posibleValues.Add(0.8f);
		this.posibleValues.Add(0.1f); this.posibleValues.Add(0.2f); this.posibleValues.Add(0.3f);
		this.posibleValues.Add(0.5f); this.posibleValues.Add(0.6f);
		this.posibleValues.Add(0.7f);
		this.posibleValues.Add(0.8f);

		var actualMovement = lvlController.actualJugadaRespuestas[lvlController.move];
		if (actualMovement.tipo == 4)
		{
			this.posibleValues.Add(0.01f);
			this.posibleValues.Add(0.02f);
			this.posibleValues.Add(0.03f);
			this.posibleValues.Add(0.05f);
		}
	}

	private void OnDisable()
	{
		// Skips the audio reset when the audio manager is already gone.
		if (!lvlController.AudioManager) return;
		lvlController.AudioManager.SetToggle("Mecanic", false);
		lvlController.AudioManager.SetToggle("Electricity", false);
	}

	private void MoveVeryFastToBridge()
	{
		// Only in the level 5 bonus are the remaining ingredients cancelled and destroyed here.
		if (!lvlController.level5Bonus)
		{
			return;
		}
		foreach (GameObject i in this.instantiatedFood)
		{
			if (!i)
			{
				continue;
			}
			LeanTween.cancel(i);
			i.GetComponent<IngredientControllerMatematicas4b>().DestroyIngredient();
		}
	}
}
