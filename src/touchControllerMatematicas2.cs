/*
 * Handles a touch unless the level is blocked or waiting. It plays an effect at the parent's first
 * child, asks the detector on the third child for a robot at an open door, and submits that robot
 * with its answerindex to the level.
 */
using UnityEngine;

public class touchControllerMatematicas2 : MonoBehaviour {
	public GameObject GELevel;
	public GameObject fxPrefab;

	public void onTouch()
	{
		if(!GELevel.GetComponent<LevelAnswersControllerMatematicas2>().blockButton && !GELevel.GetComponent<LevelAnswersControllerMatematicas2>().waitToFinish)
		{
			// The effect plays even when no robot is found.
			GameObject geInstantiateEffect = Instantiate(fxPrefab, transform.parent.GetChild(0).position, transform.parent.GetChild(0).rotation) as GameObject;
			geInstantiateEffect.transform.SetParent(transform);
			geInstantiateEffect.SetActive(true);

			GameObject GERobotAnswer = transform.parent.GetChild(2).gameObject.GetComponent<doorDetectorControllerMates2>().GetTouchedGE();
			if(GERobotAnswer!=null)
			{
				if(GERobotAnswer.name.Contains("Robot")) 
				{			
					if(!GELevel.GetComponent<LevelAnswersControllerMatematicas2>().blockButton && !GELevel.GetComponent<LevelAnswersControllerMatematicas2>().waitToFinish)
					{
						GELevel.GetComponent<LevelAnswersControllerMatematicas2>().OnClickButton(GERobotAnswer, GERobotAnswer.GetComponent<NuevoRobotMatematicas2>().answerindex); 
					}
				}
			}
		}
	}
}
