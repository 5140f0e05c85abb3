/*
 * Checks every frame and, once this object's Animation has stopped, gives each child whose name
 * starts with "Trigger" a kinematic Rigidbody2D. Children that already have one are skipped, so
 * each gets at most one.
 */
using UnityEngine;

public class AddRigidBMates4 : MonoBehaviour
{
	void Update ()
    {
		if(!transform.gameObject.GetComponent<Animation>().isPlaying && transform.childCount>0)
        {
            foreach (Transform child in transform)
            {
                // Only names starting with "Trigger" qualify; shorter names are skipped.
                if(child.gameObject.name.StartsWith("Trigger", System.StringComparison.Ordinal))
                {
                    if (child.GetComponent<Rigidbody2D>() != null) continue;
                    child.gameObject.AddComponent<Rigidbody2D>();
                    Rigidbody2D rigidB = child.gameObject.GetComponent<Rigidbody2D>();
                    rigidB.isKinematic = true;
                }

            }
        }
    }
}
