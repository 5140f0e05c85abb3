/*
 * Manages one robot instance inside this object. CambiarRobot destroys the current robot, spawns
 * one of four prefabs chosen by TipoRobot, picks its float clip and writes the text into its
 * label; the analog types also set the clock. The other methods play, stop or swap that robot's
 * clips and face sprites. AnimacionFlotar is kept in step with the prefab so that later Stop calls
 * target the clip actually playing. CerrarPuerta marks the linked door closed, a flag that door
 * detectors read before accepting this robot.
 */
using UnityEngine;

public class NuevoRobotMatematicas2 : MonoBehaviour {
	public GameObject Marker=null;

	public GameObject Robot;
	/// <summary>
	/// Passed to the level's OnClickButton when this robot is submitted at a door.
	/// </summary>
	public int answerindex;

	public GameObject GELevel;
	public GameObject GEDoor;
	public GameObject RobotDigitalAbajo;
	public GameObject RobotDigitalArriba;
	public GameObject RobotAnalogicoAbajo;
	public GameObject RobotAnalogicoArriba;

	public int nivel=0;	
	string AnimacionFlotar = "Float";
	public void Iniciar()
	{
		Robot.GetComponent<Animation>().Play(AnimacionFlotar);
	}

	public void ResetAnimacion()
	{
		Robot.GetComponent<Animation>().Stop(AnimacionFlotar);
		Robot.transform.localScale = new Vector3(1f,1f,1f);
		
		Robot.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = Robot.GetComponent<TextoMatematicas2>().SpriteNormal;
		
		Robot.transform.eulerAngles = new Vector3(0f,0f,0f);
		Robot.GetComponent<Animation>().Play(AnimacionFlotar);

	}

	public void CambiarRobot(string texto, TipoRobot tipo)
	{
		Vector3 posicioninicial = new Vector3(0f,0f,0f);
		// Unity's Destroy takes effect at the end of the frame, while the field is reassigned to
		// the new instance right away.
		Destroy(Robot);
		switch (tipo)
		{
		case TipoRobot.DigitalAbajo:	Robot = Instantiate(RobotDigitalAbajo, posicioninicial, Quaternion.identity) as GameObject;
			Robot.transform.parent = transform;
			AnimacionFlotar = "Float";
			break;

		case TipoRobot.DigitalArriba:	Robot = Instantiate(RobotDigitalArriba, posicioninicial, Quaternion.identity) as GameObject;
			Robot.transform.parent = transform;
			AnimacionFlotar = "Float";
			break;

		case TipoRobot.AnalogicoAbajo:	Robot = Instantiate(RobotAnalogicoAbajo, posicioninicial, Quaternion.identity) as GameObject;
			Robot.transform.parent = transform;
			AnimacionFlotar = "FloatSuave";
			SetHoraAnalogica(texto);
			break;
			
		case TipoRobot.AnalogicoArriba:	Robot = Instantiate(RobotAnalogicoArriba, posicioninicial, Quaternion.identity) as GameObject;
			Robot.transform.parent = transform;
			AnimacionFlotar = "FloatSuave";
			SetHoraAnalogica(texto);
			break;
		}

		// Every prefab needs a TextoMatematicas2 component, whose label receives the text.
		Marker = Robot.GetComponent<TextoMatematicas2>().Texto;
		Marker.GetComponent<TextMesh>().text = texto;
		
	}


	public void LanzarRobot()
	{
		Robot.GetComponent<Animation>().Stop(AnimacionFlotar);
		Robot.GetComponent<Animation>().Play("DesaparecerFondo");
	}


	public void DejarEntrarRobot()
	{
		Robot.GetComponent<Animation>().Stop(AnimacionFlotar);
		Robot.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = Robot.GetComponent<TextoMatematicas2>().SpriteFeliz;
		Robot.GetComponent<Animation>().Play("EntradaRobotMates2");
	}

	public void SetHoraAnalogica(string answer)
	{
		if(Robot != null && Robot.GetComponent<ClockAnalog>()!=null)
		{
		Robot.GetComponent<ClockAnalog>().ActualizarReloj(answer);
		}
	}

	public void CerrarPuerta()
	{
		// Stops coroutines on this component only, before the door is closed.
		StopAllCoroutines();
		GEDoor.GetComponent<StatusDoor>().ClosedDoor = true;
		// Plays each clip whose name starts with CloseDoor unless it is already playing, so
		// repeated calls do not restart the animation.
		foreach (AnimationState animationAble in GEDoor.GetComponent<Animation>() ) 
		{
			if(animationAble.name.StartsWith("CloseDoor"))
			{
				if(!GEDoor.GetComponent<Animation>().IsPlaying(animationAble.name))
				{
					GEDoor.GetComponent<Animation>().Play(animationAble.name);
				}
			}
		}

	}
	
	public void DestruirRobot()
	{
		if(Robot!=null)
		{
		Destroy(Robot);
		}
	}

}
