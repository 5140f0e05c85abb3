/*
 * Fills a Partida with play metrics for the logged-in dwarf through one shared instance.
 * StartMetrics must run first, because it gives the play fresh attribute and move lists and sets
 * its header data. The move-recording methods add to partida.Jugadas, which stays null until then.
 * AddAttributePlay writes the summary figures, while NewMetricPlay and SaveMetricNoEndMove each
 * append one Jugada. Every method leaves the play untouched when no one is logged in.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MetricsController 
{

	 public MetricsController()
	{
	}
	 
	private static MetricsController _instance = null;
	
	/// <summary>
	/// Creates the instance on the first call and returns that same one afterwards.
	/// </summary>
	public static MetricsController getInstance()
	{
		if(_instance == null) {
			_instance = new MetricsController();
		}
        
        return _instance;
    }

     /**
     * Start metrics
     */
    public void StartMetrics(Partida partida,int level){

        if (PlayerController.getInstance().dataSystem._login)
        {
            partida.Atributos = new List<Atributo>();
            partida.Jugadas = new List<Jugada>();
            partida.Enano = PlayerController.getInstance().dataSystem._enanoActual.Id;
            partida.Juego = GamesManager.getInstance().myGameSelect.Configtitle;
            partida.Conexion = GetDateString();
            partida.Descripcion = string.Empty;


            // An empty stored installPPD value or another compile mode leaves the description
            // empty.
            if (!UnityEngine.PlayerPrefs.GetString("installPPD").Equals(String.Empty) && SystemConfig.getInstance().modeCompile == SystemConfig.ModeCompile.GamesPPD)
            {
                partida.Descripcion = SystemConfig.getInstance().GetPlatform() + ";" + UnityEngine.PlayerPrefs.GetString("installPPD");

            }

            // This check runs last, so a pending mobile-operator register overwrites any install
            // description.
            if (PlayerController.getInstance().dataSystem.IsMobileOperatorPendingRegister())
            {
                partida.Descripcion = PlayerController.getInstance().dataSystem.keyMobileStore + ";" + PlayerController.getInstance().dataSystem.valueMobileStore;
            }

            partida.Nivel = level;
        }
    }

    /**
     * Add atribute to a play
     */
    public void AddAttributePlay(Partida partida, int stars, float timeGame, int score, float timeLeft, int exerciseNow, int exercise, int totalFails)
    {
        if (PlayerController.getInstance().dataSystem._login)
        {
            partida.Estrellas = (float)stars;
            partida.TiempoReferencia = timeGame;
            partida.Score = score;
            // Both times are rounded to tenths before subtracting: 60.04 and 12.36 give 60.0 -
            // 12.4 = 47.6.
            partida.TiempoUsado = Mathf.Round(timeGame * 10) / 10 - (Mathf.Round(timeLeft * 10) / 10);
            // Only an unfinished run stores its exercise; once exerciseNow reaches exercise, the
            // previous value stays.
            if (exerciseNow < exercise)
            {
                partida.UltimoEjercicio = exerciseNow;
            }
            partida.Fallos = totalFails;
            partida.Aciertos = exerciseNow;
            partida.EjercicioReferencia = (float)exercise;
        }
    }

    /**
     * Save a metric in a play
     */
    public void NewMetricPlay(Partida partida, String playdescription, int rightsExercise, int failsExercise, float timeToHitExercise)
    {
        if (SystemConfig.getInstance().ModeDebug)
        {
            Debug.Log("newmetricplay " + rightsExercise + " " + failsExercise + " " + playdescription + " " + timeToHitExercise);
        }
        if (PlayerController.getInstance().dataSystem._login)
        {
            Jugada jugada = new Jugada();
            jugada.Descripcion = playdescription;
            jugada.Fallos = failsExercise;

            // Rounded to one decimal: 3.26 becomes Mathf.Round(32.6) / 10 = 3.3.
            jugada.TiempoEjercicio = Mathf.Round(timeToHitExercise * 10) / 10;

            jugada.Acierto = rightsExercise;
            partida.Jugadas.Add(jugada);
        }
    }

	public void SaveMetricNoEndMove(Partida partida, String descripcion, float timeToHitExercise, int failsExercise)
    {
        if (PlayerController.getInstance().dataSystem._login)
        {
            Jugada jugada = new Jugada();
            jugada.Descripcion = descripcion;
            jugada.Fallos = failsExercise;
            jugada.TiempoEjercicio = Mathf.Round(timeToHitExercise * 10) / 10;
            // Zero hits marks this as a move recorded without a correct answer.
            jugada.Acierto = 0;
            partida.Jugadas.Add(jugada);
        }

        if (SystemConfig.getInstance().ModeDebug)
        {
            Debug.Log("SaveMetricNoEndMove  " + failsExercise+ "  " + timeToHitExercise);
        }
    }

    /**
     * Get the string format date
     */
    private string GetDateString()
    {
        // Fields are not zero-padded, so minute 5 appears as "5" rather than "05".
        return (DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second).ToString();
    }
}
