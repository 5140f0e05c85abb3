using UnityEngine;

public class idAnswersScience1c : MonoBehaviour
{
    public int id;
    public string nombre;
    private bool isClick;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Reads and clears the flag, so one click answers true only once.
    /// </summary>
    public bool areClicked()
    {
        if(isClick)
        {
            isClick = false;
            return true;
        }
        return false;
    }

    private void OnMouseDown()
    {
        Debug.LogWarning(nombre + "en id");
        isClick = true;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
