using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spawns the Montana prefab once, at this spawn point's x/y and rotation, when the scene starts.
/// </summary>
public class SpawnPointMontana : MonoBehaviour
{
    public GameObject Montana;

    float PosicionObjetoX;
    float PosicionObjetoY;
    float RotacionObjetoX;
    float RotacionObjetoY;
    float RotacionObjetoZ;


    //Creamos una lista con la informacion de cada objeto
    List<GameObject> prefabList = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        PosicionObjetoX = transform.position.x;
        PosicionObjetoY = transform.position.y;
        RotacionObjetoX = transform.eulerAngles.x;
        RotacionObjetoY = transform.eulerAngles.y;
        RotacionObjetoZ = transform.eulerAngles.z;



        //En esta lista se guarda la informacion de los objetos
        prefabList.Add(Montana);

        //Se crea un ramdom para elegir el valor de x
        int num = Random.Range(0, prefabList.Count);

        // Only x and y are copied, so the spawned mountain lands at z = 0 even if this point has
        // another depth.
        Instantiate(prefabList[num], new Vector3(PosicionObjetoX, PosicionObjetoY), Quaternion.Euler(RotacionObjetoX, RotacionObjetoY, RotacionObjetoZ));
    }



}
