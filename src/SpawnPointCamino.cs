using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spawns the Camino prefab once, at this spawn point's x/y and rotation, when the scene starts.
/// </summary>
public class SpawnPointCamino : MonoBehaviour
{
    public GameObject Camino;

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
        prefabList.Add(Camino);


        //Se crea un ramdom para elegir el valor de x
        int num = Random.Range(0, prefabList.Count);

        // The new Vector3 drops z, so the copy always sits at z = 0 whatever this point's depth.
        Instantiate(prefabList[num], new Vector3(PosicionObjetoX, PosicionObjetoY), Quaternion.Euler(RotacionObjetoX, RotacionObjetoY, RotacionObjetoZ));
    }



}
