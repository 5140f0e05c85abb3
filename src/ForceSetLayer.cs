/*
 * Sets this object's layer on Awake, clamped into Unity's 0 to 31 layer range.
 */
using UnityEngine;

public class ForceSetLayer : MonoBehaviour {
		public int layerNumber;
		
		void Awake () {
				gameObject.layer = Mathf.Clamp (layerNumber, 0, 31);
		}
}
