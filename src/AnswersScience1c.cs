/*
 * Shows one question at a time on a UI text, and enables only those child objects whose
 * idAnswersScience1c id appears in the current play's contadorrespuestacorrecta list. Start hides
 * every child and calls NextQuestion. NextQuestion moves countQuestion on, rebuilds the question
 * list through PrepareQuestions and then toggles the children. A mouse press on this object polls
 * each child's click flag, which the child clears as it reports it, and logs the clicked children.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnswersScience1c : MonoBehaviour
{
    //preguntas
    private List<JugadaRespuestasGeneral> preguntas;
    private Transform[] textosRespuestasActuales;

    private bool correcto;
    private bool active = true;
    /// <summary>
    /// Starts at -1 so the first NextQuestion increment lands on index 0, the only play
    /// PrepareQuestions builds.
    /// </summary>
    private int countQuestion = -1;



    // Start is called before the first frame update
    void Start()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }

        NextQuestion();
    }


    private void OnMouseDown()
    {
        foreach (Transform child in transform)
        {
            // areClicked resets the child's flag, so each child click is logged once.
            if(child.GetComponent<idAnswersScience1c>().areClicked())
            {
                Debug.LogWarning(child.GetComponent<idAnswersScience1c>().name + "en padre");
            }
        }
    }

    private void NextQuestion()
    {
        countQuestion++;
        // The list is rebuilt on every call, and PrepareQuestions also stores it in the field.
        preguntas = PrepareQuestions();


        preguntaActual.text = preguntas[countQuestion].pregunta;

        int i = 0;

        foreach (Transform child in transform)
        {
            if(countQuestion > preguntas.Count)
            {
                countQuestion = 0;
            }

            // Every child needs an idAnswersScience1c component, and it stays visible only when
            // its id is in this list.
            if (preguntas[countQuestion].contadorrespuestacorrecta.Contains(child.GetComponent<idAnswersScience1c>().id))
            {
                child.gameObject.SetActive(true);

            }
            else
            {
                child.gameObject.SetActive(false);

            }

            i++;
        }

        PositionsResponses(preguntas[countQuestion].respuestas, preguntas[countQuestion].contadorrespuestacorrecta);


    }

    private void PositionsResponses(List<System.Object> respuestas, List<int> contadorrespuestacorrecta)
    {
    }

    //preguntas
    public Text preguntaActual;
    private List<JugadaRespuestasGeneral> PrepareQuestions()
    {
        List<System.Object> respuestas = new List<System.Object>();
        respuestas.Add("Mar Atlantico");
        respuestas.Add("Mar Pacífico");
        respuestas.Add("Mar Mediterraneo");
        respuestas.Add("Mar Indico");
        List<int> respuestas1 = new List<int>();
        respuestas1.Add(2);
        respuestas1.Add(1);
        respuestas1.Add(4);
        respuestas1.Add(3);




        List<int> respuestas2 = new List<int>();
        respuestas2.Add(0);



        preguntas = new List<JugadaRespuestasGeneral>();
        preguntas.Add(new JugadaRespuestasGeneral(20557, "¿que mar se encuentra entre el continente Americano y Europeo?", respuestas, respuestas2, respuestas1, 1, new List<int>(), 0, -1));

        return preguntas;
    }

    void OnGUI()
    {
    }
}
