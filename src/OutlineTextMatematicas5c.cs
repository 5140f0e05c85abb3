/*
 * Draws an outline behind a TextMesh by keeping eight copies of it as children, each shifted a few
 * pixels in a different direction around the original. Start creates the copies once. LateUpdate
 * re-copies the text settings and positions every frame, so changes to the parent text appear in
 * the outline on the next frame.
 */
using UnityEngine;

[RequireComponent(typeof(Reubicador))]
[RequireComponent(typeof(TextMesh))]
public class OutlineTextMatematicas5c : MonoBehaviour
{
	public bool resolutionDependant;
	private TextMesh textMesh;
	private MeshRenderer meshRenderer;

	public float pixelSize = 1;
	public Color outlineColor = Color.black;
	public int doubleResolution = 1024;

	void Start ()
	{
		textMesh = GetComponent<TextMesh> ();
		meshRenderer = GetComponent<MeshRenderer> ();

		// set outline in order to cover all the angles
		for (int i = 0; i < 8; i++) {
			GenerateBorder ();
		}
	}

	void GenerateBorder ()
	{
		GameObject outline = new GameObject ("outline", typeof(TextMesh));
		outline.transform.parent = transform;
		outline.transform.localScale = new Vector3 (1, 1, 1);

		Reubicador reubicador = outline.AddComponent<Reubicador>();
		// Each copy is kept behind its parent, and CopyOriginalValues sets its sorting order one
		// below the parent's.
		reubicador.forceBehindFather = true;

		MeshRenderer outlineMeshRenderer = outline.GetComponent<MeshRenderer> ();
		// Each copy gets its own material instance, copied from the parent's.
		outlineMeshRenderer.material = new Material (meshRenderer.material);
		outlineMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		outlineMeshRenderer.receiveShadows = false;
		outlineMeshRenderer.sortingLayerID = meshRenderer.sortingLayerID;
		outlineMeshRenderer.sortingLayerName = meshRenderer.sortingLayerName;
	}

	void  LateUpdate ()
	{
		Vector3 screenPoint = Camera.main.WorldToScreenPoint (transform.position);
		// Outline alpha is the square of the text alpha, so it fades faster: text at 0.5 gives an
		// outline at 0.25.
		outlineColor.a = textMesh.color.a * textMesh.color.a;
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild (i);
			// initial values
			TextMesh other = child.GetComponent<TextMesh> ();
			if (!other)
				continue;
			CopyOriginalValues (other);
			// translate text
			bool resolution = resolutionDependant && (Screen.width > doubleResolution || Screen.height > doubleResolution);
			Vector3 offset = GetOffset (i) * (resolution ? 2 * pixelSize : pixelSize);
			// The offset is applied in screen space and converted back at the original's screen
			// depth, so the copy stays at the same distance from the camera.
			Vector3 worldPoint = Camera.main.ScreenToWorldPoint (screenPoint + offset);
			other.transform.position = worldPoint;

			// set z order
			MeshRenderer outlineMeshRenderer = child.GetComponent<MeshRenderer> ();
			outlineMeshRenderer.sortingLayerID = meshRenderer.sortingLayerID;
			outlineMeshRenderer.sortingLayerName = meshRenderer.sortingLayerName;
		}
	}

	// copy textmesh values
	void CopyOriginalValues (TextMesh other)
	{
		other.color = outlineColor;
		other.text = textMesh.text;

		other.alignment = textMesh.alignment;
		other.anchor = textMesh.anchor;
		other.characterSize = textMesh.characterSize;
		other.font = textMesh.font;
		other.fontSize = textMesh.fontSize;
		other.fontStyle = textMesh.fontStyle;
		other.richText = textMesh.richText;
		other.tabSize = textMesh.tabSize;
		other.lineSpacing = textMesh.lineSpacing;
		other.offsetZ = textMesh.offsetZ;

		other.GetComponent<Reubicador>().SortingOrder = GetComponent<Renderer> ().sortingOrder-1;
		other.transform.localEulerAngles = new Vector3 (0, 0, 0);
	}

	Vector3 GetOffset (int i)
	{
		// Child index modulo 8 picks one of eight neighbouring directions, clockwise from straight
		// up. Child 1 shifts by (1, 1), and a ninth child would repeat child 0.
		switch (i % 8) {
		case 0:
			return new Vector3 (0, 1, 0);
		case 1:
			return new Vector3 (1, 1, 0);
		case 2:
			return new Vector3 (1, 0, 0);
		case 3:
			return new Vector3 (1, -1, 0);
		case 4:
			return new Vector3 (0, -1, 0);
		case 5:
			return new Vector3 (-1, -1, 0);
		case 6:
			return new Vector3 (-1, 0, 0);
		case 7:
			return new Vector3 (-1, 1, 0);
		default:
			return Vector3.zero;
		}
	}

	void OnDestroy ()
	{
		foreach (Transform child in transform) {
			if (StringCompare.IsEqual (child.name, "outline")) {
				Destroy (child.gameObject); // child is the outline TextMesh
			}
		}
	}
}
