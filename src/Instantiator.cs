using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// Instantiator is used to instantiate things that are constant during all the games life.
/// Also destroys all objects when the game stops.
/// </summary>
public class Instantiator : MonoBehaviour
{
	/// <summary>
	/// Cached single instance; getInstance looks up or creates the GEInstantiator object on first
	/// use.
	/// </summary>
	static Instantiator instantiator;
	/// <summary>
	/// Dictionary of instantiated objects.
	/// Key: instanceID.
	/// Value: instantiated object.
	/// </summary>
	Dictionary<int, GameObject> instantiatedObjects;

	/// <summary>
	/// Initializes a new instance of the <see cref="Instantiator"/> class.
	/// </summary>
	public Instantiator ()
	{
		// Built in the constructor so the dictionary already exists before any Awake or Start
		// runs.
		instantiatedObjects = new Dictionary<int, GameObject> ();
	}

	/// <summary>
	/// Returns the unique instance of instantiator. If doesn't exist, will load the prefab GEInstantiator and start it.
	/// </summary>
	/// <returns>The instance.</returns>
	public static Instantiator getInstance(){
		// A destroyed instance compares equal to null in Unity, so after a scene unload the lookup
		// runs again and finds or loads a fresh one.
		if (instantiator == null){
			GameObject geInstantiator = GameObject.Find ("GEInstantiator");
			if(geInstantiator == null)
			{
				// Renamed so later GameObject.Find calls match the object without the "(Clone)"
				// suffix.
				geInstantiator = Instantiate(Resources.Load("Prefabs/General/GEInstantiator"),Vector3.zero, Quaternion.identity) as GameObject;
				geInstantiator.name = "GEInstantiator";
			}
			
			instantiator = geInstantiator.GetComponent<Instantiator> ();
		}
		return instantiator;
	}

	/// <summary>
	/// Instantiates an empty object and stores it in the dictionary with its instanceID.
	/// </summary>
	/// <returns>The instantiated.</returns>
	public GameObject InstantiateEmptyObject(){
		GameObject newGameObject = new GameObject ();
		// Every object made here is tracked by instance ID so DestroyAllGameObjects can remove it
		// later.
		instantiatedObjects.Add (newGameObject.GetInstanceID(), newGameObject);
		return newGameObject;
	}

	/// <summary>
	/// Instantiates the object, stores it in the dictionary and return it.
	/// </summary>
	/// <returns>The instantiated object.</returns>
	/// <param name="prefab">Prefab that is going to be instantiated.</param>
	public GameObject InstantiateObject(GameObject prefab){
		return InstantiateObjectAtPosition (prefab, prefab.transform.position);
	}

	/// <summary>
	/// Instantiate the specified prefab at the world origin (x=0, y=0, z=0), stores it in the dictionary and return it.
	/// </summary>
	/// <returns>The instantiated object.</returns>
	/// <param name="prefab">Prefab that is going to be instantiated.</param>
	public GameObject InstantiateObjectAtOrigin(GameObject prefab){
		return InstantiateObjectAtPosition (prefab, Vector3.zero);
	}

	/// <summary>
	/// Instantiate the specified prefab at a give position, stores it in the dictionary and return it.
	/// </summary>
	/// <returns>The instantiated object.</returns>
	/// <param name="prefab">Prefab that is going to be instantiated.</param>
	/// <param name="position">Position where the object is going to be instantiated.</param>
	public GameObject InstantiateObjectAtPosition(GameObject prefab, Vector3 position = new Vector3()){
		GameObject newGameObject = Instantiate (prefab, position, Quaternion.identity) as GameObject;
		// Instance IDs are unique among live objects, so Add does not throw on a duplicate key
		// here.
		instantiatedObjects.Add(newGameObject.GetInstanceID (), newGameObject);
		return newGameObject;
	}

	/// <summary>
	/// Instantiates the object as children of and existing object, stores it in the dictionary and return it.
	/// </summary>
	/// <returns>The instantiated object.</returns>
	/// <param name="prefab">Prefab that is going to be instantiated.</param>
	/// <param name="father">The object that will have this object as child.</param>
	public GameObject InstantiateObjectAsChildren(GameObject prefab, GameObject father){
		return InstantiateObjectAsChildrenAtPosition (prefab, father, prefab.transform.position);
	}

	/// <summary>
	/// Instantiates the object as children of an existing object and with a position. After instantiation it is store it in the dictionary and return it.
	/// </summary>
	/// <returns>The instantiated object.</returns>
	/// <param name="prefab">Prefab that is going to be instantiated.</param>
	/// <param name="father">The object that will have this object as children.</param>
	/// <param name="position">Position where the object is going to be instantiated.</param>
	public GameObject InstantiateObjectAsChildrenAtPosition(GameObject prefab, GameObject father, Vector3 position){
		GameObject newGameObject = InstantiateObjectAtPosition (prefab, position);
		// Parented after creation, so the position given is in world space, not relative to the
		// parent.
		newGameObject.transform.parent = father.transform;
		return newGameObject;
	}

	/// <summary>
	/// Destroys an already instantiated game object. If the game object doesn't exist, does nothing.
	/// </summary>
	/// <param name="objectToDestroy">Object to destroy.</param>
	public void DestroyGameObject(GameObject objectToDestroy, float delay = 0){
		if (objectToDestroy != null) {
			DestroyGameObjectByID(objectToDestroy.GetInstanceID(),delay);
		}
	}

	/// <summary>
	/// Destroies an already instantiated game object. If the game object doesn't exists, does nothing. If the object exists, deletes it from the dictionary.
	/// </summary>
	/// <param name="objectID">Object ID that contains the instantiated object.</param>
	public void DestroyGameObjectByID(int objectID, float delay = 0){
		// Objects not made through this class, or already removed, are ignored.
		if (!instantiatedObjects.ContainsKey (objectID)) {
			return;
		}
		GameObject newGameObject = instantiatedObjects [objectID];
		Destroy (newGameObject, delay);
		// The entry stays in the dictionary until the delay passes, matching when Unity actually
		// destroys the object.
		StartCoroutine(RemoveFromList(objectID, delay));

	}

	//Metodo para remover un objeto de la lista de objetos instanciados
	private IEnumerator RemoveFromList(int objectID, float delay){
		// With a delay of 0 this still waits until the next frame before removing the entry.
		yield return new WaitForSeconds (delay);
		instantiatedObjects.Remove (objectID);
	}

	//Metodo para destruir todos los objetos inicializados
	public void DestroyAllGameObjects(){
		// Destroy only takes effect at the end of the frame, so removing entries while iterating
		// is not an issue; the dictionary is cleared afterwards.
		foreach (GameObject currentObject in instantiatedObjects.Values) {
			Destroy(currentObject);
		}
		instantiatedObjects.Clear ();
	}

	/// <summary>
	/// Instantiate the specified prefab at a give position, stores it in the dictionary and return it. After a time, obejct is detroyed.
	/// </summary>
	/// <returns>The instantiated object.</returns>
	/// <param name="prefab">Prefab that is going to be instantiated.</param>
	/// <param name="position">Position where the object is going to be instantiated.</param>
	/// <param name="liveTime">Live time of the object.</param>
	public GameObject InstantiateAndDestroyAtPosition(GameObject prefab, Vector3 position, float lifeTime){
		GameObject newGameObject = InstantiateObjectAtPosition (prefab, position);
		DestroyGameObject (newGameObject, lifeTime);
		return newGameObject;
	}

	/// <summary>
	/// When this game object is disabled, destroy all instantiated objects.
	/// </summary>
	void OnDisable(){
		// Runs on scene unload as well, so all tracked objects go with this object.
		DestroyAllGameObjects ();
	}
}
