/*
 * Controls a robot character. It finds its speech bubble, bubble text and animated body among its
 * children, plays its entry animation, and drives a talking animation for a time based on the
 * spoken text. MoveRightToLeft plays the entry clips and, if asked, shows the bubble a second
 * later, fills it through TextSpeak and triggers a greeting. TextSpeak starts a timer that Update
 * watches, holding the animator's SpeakRunDuration flag true until the timer runs out. Animator
 * calls are made only when the controller's string form starts with "Robotito".
 */
using UnityEngine;
using System.Collections;

public class Robot : MonoBehaviour
{

    public GameObject GESpeak;
    GameObject GEQuestionText;

    Animator ARobot;

    public bool FloatRobot;

    float TimerResetOffsetSpeak;
    float TimerSpeak;
    bool Speak;

    public GameObject Fuego;

    // Use this for initialization
    void Start()
    {
        // Only direct children and their direct children are searched, and names must match
        // exactly.
        if (gameObject.transform.childCount > 0)
        {
            foreach (Transform child in gameObject.transform)
            {
                if (child.gameObject.name.Equals("GESpeak"))
                {
                    GESpeak = child.gameObject;
                    // The bubble starts hidden; ShowSpeak or the delayed start in MoveRightToLeft
                    // shows it.
                    GESpeak.SetActive(false);

                    if (child.gameObject.transform.childCount > 0)
                    {
                        foreach (Transform childInChild in child.gameObject.transform)
                        {
                            if (childInChild.gameObject.name.Equals("questiontext"))
                            {
                                GEQuestionText = childInChild.gameObject;
                            }
                        }
                    }

                }

                if (child.gameObject.name.Equals("GEPositionRobotito"))
                {
                    GameObject GEPositionRobotito = child.gameObject;

                    if (!FloatRobot)
                    {
                        GEPositionRobotito.GetComponent<Animation>().Stop();
                    }

                    if (child.gameObject.transform.childCount > 0)
                    {
                        foreach (Transform childInChild in child.gameObject.transform)
                        {
                            if (childInChild.gameObject.name.Equals("Robotito"))
                            {
                                GameObject Robotito = childInChild.gameObject;

                                ARobot = Robotito.GetComponent<Animator>();
                            }
                        }
                    }
                }
            }

        }

        if (Fuego != null)
        {
            Fuego.GetComponent<Animation>().Play();
        }
        
    }

    public void MoveRightToLeft(bool speak, string text)
    {
        Animation animation = GetComponent<Animation>();

        // Iterating the Animation component yields its clip states. Each state whose name starts
        // with "EnterRightToLeft" is played unless it is already playing, so repeat calls do not
        // restart it.
        foreach (AnimationState state in animation)
        {
            if (state.name.StartsWith("EnterRightToLeft"))
            {
                if (!animation.IsPlaying(state.name))
                { 
                   animation.Play(state.name);
                }
            }
        }

        if (speak)
        {
            StartCoroutine(WaitForStartSpeak(1.0f, text));
        }
    }

    public void ShowSpeak()
    {
        GESpeak.SetActive(true);
    }

    public void HideSpeak()
    {
        GESpeak.SetActive(false);
    }

    public void TextSpeak(string text, int Corte = 40, bool speakAnim = true)
    {
        if(GEQuestionText == null)
        {
            // Falls back to a scene-wide search by name when the text object was not found among
            // the children.
            GEQuestionText = GameObject.Find("questiontext");
        }

        if(GEQuestionText != null)
        {
            GEQuestionText.GetComponent<TextMesh>().text = UtilsCustom.getInstance().ResolveTextSize(text, Corte);
        }

        TimerResetOffsetSpeak = Time.time;

        char[] delimiterChars = { ' ', ',', '.', ':', '\t' };

        // Split keeps empty entries, so "Hi, you" yields three parts: "Hi", "" and "you".
        string[] words = text.Split(delimiterChars);

        if (speakAnim)
        {
            // Integer division sets the talk time in seconds: 7 parts give 3, and fewer than 2
            // parts give 0, which is raised to 1 below.
            TimerSpeak = words.Length / 2;

            if (TimerSpeak < 1.0f)
            {
                TimerSpeak = 1.0f;
            }

            Speak = true;
        }
    }

    public void HelloAndGreet() {
        if (ARobot.GetComponent<Animator>().runtimeAnimatorController.ToString().StartsWith("Robotito"))
        {
            ARobot.SetTrigger("HelloAndGreet");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Speak)
        {
            // The remaining talk time is the timer minus the seconds since TextSpeak. A 3 s timer
            // stays positive for 3 s after the call.
            if ((TimerSpeak - (Time.time - TimerResetOffsetSpeak)) > 0)
            {
                if (ARobot.GetComponent<Animator>().runtimeAnimatorController.ToString().StartsWith("Robotito"))
                {
                    ARobot.SetBool("SpeakRunDuration", true);
                }

            }
            else
            {
                if (ARobot.GetComponent<Animator>().runtimeAnimatorController.ToString().StartsWith("Robotito"))
                {
                    ARobot.SetBool("SpeakRunDuration", false);
                }

                // Clearing Speak stops these checks until TextSpeak starts another timer.
                Speak = false;
            }
        }
    }

    IEnumerator WaitForStartSpeak(float sec, string text)
    {
        yield return new WaitForSeconds(sec);
        if(GESpeak != null) { 
            GESpeak.SetActive(true);
        }
        TextSpeak(text);
        HelloAndGreet();

        yield break;
    }

}
