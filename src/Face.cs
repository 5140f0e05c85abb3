using UnityEngine;

/// <summary>
/// One face of the patient of Science1a: happy and unhappy mouths, brow and eyes. A face drawn
/// with closed eyes (isChinese) has no separate eye object.
/// </summary>
[System.Serializable]
public class Face
{
	public GameObject GEHappy;
	public GameObject GEUnhappy;
	public GameObject GEBrow;
	public GameObject GEEyes;
	public bool isChinese;
}
