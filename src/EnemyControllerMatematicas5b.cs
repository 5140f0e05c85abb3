using UnityEngine;

/// <summary>
/// Answer enemy (or bonus star) of the ship mode: a mini enemy that carries an answer and does not
/// shoot. A hit from the player's bullet gives its answer to the level.
/// </summary>
public class EnemyControllerMatematicas5b : MiniEnemyControllerMatematicas5b {

	public string textAnswer;
	public int answerindex;
	public int bonusType;

	/// <summary>
	/// The star has no label to fill.
	/// </summary>
	public override void Start () {
		TextMesh text = GetComponentInChildren<TextMesh>();
		if (text != null) {
			text.text = textAnswer;
		}
		base.Start();
	}

	public override void OnTriggerEnter2D(Collider2D collision) {
		if (collision.gameObject.name.Equals("GEShipBulletMatematicas5b(Clone)")) {
			Instantiator.getInstance().DestroyGameObjectByID(collision.gameObject.GetInstanceID(), 0);
			level.OnClickButton(gameObject, answerindex);
		}
	}
}
