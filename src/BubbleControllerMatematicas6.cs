/*
 * Shows a bubble labelled with value: a term that may carry a '^' exponent, optionally followed by
 * a second term after '·'. Start splits the text and fills the main and sub TextMesh objects. It
 * also shows or hides the exponent holders and the sub-bubble, fits non-empty texts to their
 * parent renderers, and starts looping scale and rotation tweens. Any collision or trigger contact
 * from an object whose name does not start with Enemy or Nave calls Die. Die plays a sound only
 * left of the right screen edge, spawns a short effect and destroys the bubble.
 */
using UnityEngine;
using System;

public class BubbleControllerMatematicas6 : MonoBehaviour
{
	public LevelControllerMatematicas6 level;
	public Sprite[] sprites;
	public string value;
	public int index;
	public GameObject valueObject;
	public GameObject valueObject2;
	public GameObject BubblePotencia;
	public GameObject valueSubObject;
	public GameObject valueSubObject2;
	public GameObject BubblePotencia2;
	public GameObject subBubble;
	public GameObject GEEffectDie;
	public GameObject GEOperator;
	private float distance;
	/// <summary>
	/// World point on the right edge of the viewport at the play area's depth, set in Start and
	/// read by Die.
	/// </summary>
	private Vector3 right;
	// Start is called before the first frame update
	void Start()
	{
		GameObject gfondo_level = GameObject.Find("fondo_level");
		// The depth comes from fondo_level so that ViewportToWorldPoint lands on the plane where
		// the bubbles move.
		distance = (gfondo_level.transform.position - Camera.main.transform.position).z;
		right = Camera.main.ViewportToWorldPoint(new Vector3(1, 0.5f, distance));
		subBubble.SetActive(false);
		// Example: "3^2·5" splits into "3^2" and "5". The first part gives base 3 with exponent 2.
		// The second gives base 5 with no exponent, so BubblePotencia2 is hidden and its text
		// cleared.
		if (value.Contains("·"))
		{
			subBubble.SetActive(true);
			string[] linesMath = value.Split(new char[] { '·' });
			// Only the first two '·' parts are read; any further part is ignored.
			String valuetxt = linesMath[0];
			String[] lineValue = valuetxt.Split(new char[] { '^' });
			valueObject.GetComponent<TextMesh>().text = lineValue[0];
			if (lineValue.Length > 1)
			{
				BubblePotencia.SetActive(true);
				valueObject2.GetComponent<TextMesh>().text = lineValue[1];
			}
			else
			{
				BubblePotencia.SetActive(false);
				valueObject2.GetComponent<TextMesh>().text = string.Empty;
			}
			String valueSubtxt = linesMath[1];
			if (linesMath.Length > 1)
			{
				String[] lineValueSub = valueSubtxt.Split(new char[] { '^' });
				valueSubObject.GetComponent<TextMesh>().text = lineValueSub[0];
				if (lineValueSub.Length > 1)
				{
					BubblePotencia2.SetActive(true);
					valueSubObject2.GetComponent<TextMesh>().text = lineValueSub[1];
				}
				else
				{
					BubblePotencia2.SetActive(false);
					valueSubObject2.GetComponent<TextMesh>().text = string.Empty;
				}
			}
		}
		else
		{
			subBubble.SetActive(false);
			// For a plain value such as "7", lineValue holds only "7", so the exponent holder is
			// hidden.
			String[] lineValue = value.Split(new char[] { '^' });
			valueObject.GetComponent<TextMesh>().text = lineValue[0];
			if (lineValue.Length > 1)
			{
				BubblePotencia.SetActive(true);
				valueObject2.GetComponent<TextMesh>().text = lineValue[1];
			}
			else
			{
				BubblePotencia.SetActive(false);
				valueObject2.GetComponent<TextMesh>().text = string.Empty;
			}
		}
		// Only non-empty texts are wrapped, each against the renderer of its parent object with
		// the 0.2f setting.
		if(valueObject.GetComponent<TextMesh>().text.Length > 0)
			UtilsCustom.getInstance().WrapTextToRenderer(valueObject.GetComponent<TextMesh>(), valueObject.transform.parent.GetComponent<Renderer>(), 0.2f);
		if (valueSubObject.GetComponent<TextMesh>().text.Length > 0)
			UtilsCustom.getInstance().WrapTextToRenderer(valueSubObject.GetComponent<TextMesh>(), valueSubObject.transform.parent.GetComponent<Renderer>(), 0.2f);

		// Each tween shrinks its target to 90% of its current x and y scale and back every 0.5 s.
		// A random delay of up to 1 s keeps bubbles from pulsing in step, and the z target is 0.
		LeanTween.scale(valueObject.transform.parent.gameObject, new Vector3(0.9f * valueObject.transform.parent.localScale.x, 0.9f * valueObject.transform.parent.transform.localScale.y, 0), 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine).setDelay(UnityEngine.Random.Range(0f, 1f));
		LeanTween.scale( valueObject2.transform.parent.gameObject, new Vector3(0.9f * valueObject2.transform.parent.transform.localScale.x, 0.9f * valueObject2.transform.parent.transform.localScale.y, 0), 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine).setDelay(UnityEngine.Random.Range(0f, 1f));
		LeanTween.scale( valueSubObject.transform.parent.gameObject, new Vector3(0.9f * valueSubObject.transform.parent.transform.localScale.x, 0.9f * valueSubObject.transform.parent.transform.localScale.y, 0), 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine).setDelay(UnityEngine.Random.Range(0f, 1f));
		LeanTween.scale( valueSubObject2.transform.parent.gameObject, new Vector3(0.9f * valueSubObject2.transform.parent.transform.localScale.x, 0.9f * valueSubObject2.transform.parent.transform.localScale.y, 0), 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine).setDelay(UnityEngine.Random.Range(0f, 1f));
		LeanTween.scale( GEOperator.gameObject, new Vector3(0.9f * GEOperator.transform.localScale.x, 0.9f * GEOperator.transform.localScale.y, 0), 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine).setDelay(UnityEngine.Random.Range(0f, 1f));


		// Random.Range with int arguments excludes the upper bound, so every rotation target is 10
		// or 11 degrees.
		int maxGrados = 12;
		int minGrados = 10;		

		LeanTween.rotateZ(valueObject.transform.parent.gameObject, UnityEngine.Random.Range(minGrados, maxGrados), 0.5f).setLoopPingPong().setDelay(UnityEngine.Random.Range(0f, 1f));
		LeanTween.rotateZ(valueObject2.transform.parent.gameObject, UnityEngine.Random.Range(minGrados, maxGrados), 0.5f).setLoopPingPong().setDelay(UnityEngine.Random.Range(0f, 1f));
		LeanTween.rotateZ(valueSubObject.transform.parent.gameObject, UnityEngine.Random.Range(minGrados, maxGrados), 0.5f).setLoopPingPong().setDelay(UnityEngine.Random.Range(0f, 1f));
		LeanTween.rotateZ( valueSubObject2.transform.parent.gameObject, UnityEngine.Random.Range(minGrados, maxGrados), 0.5f).setLoopPingPong().setDelay(UnityEngine.Random.Range(0f, 1f));
		LeanTween.rotateZ( GEOperator.gameObject, UnityEngine.Random.Range(minGrados, maxGrados), 0.5f).setLoopPingPong().setDelay(UnityEngine.Random.Range(0f, 1f));

	}

	public void Die()
	{

		Vector3 p = this.transform.position;
		// The explosion sound plays only for bubbles left of the right screen edge, so pops
		// further right stay silent.
		if (p.x < right.x)
			level.audioManager.PlayFX("ExplosionBurbuja");

		GameObject effect = Instantiate(GEEffectDie, this.transform.position, Quaternion.identity);
		Destroy(effect, 0.5f);
		Destroy(this.gameObject);
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		// Enemies and the ship can touch the bubble without popping it.
		if (!collision.collider.name.StartsWith("Enemy") && !collision.collider.name.StartsWith("Nave"))
			Die();
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (!collision.name.StartsWith("Enemy") && !collision.name.StartsWith("Nave"))
			Die();
	}
}
