using UnityEngine;

/// <summary>
/// One piece of a barrier of the ship mode. Bullets of either side stop on it, and each hit fades
/// it until it breaks.
/// </summary>
public class BlockControllerMatematicas5b : MonoBehaviour {

	public LevelControllerMatematicas5b level;
	public int lifes = 3;

	void OnTriggerEnter2D(Collider2D collision) {
		if (collision.gameObject.name.Equals("GEShipBulletMatematicas5b(Clone)") || collision.gameObject.name.Equals("GEMiniEnemyBulletMatematicas5b(Clone)")) {
			Instantiator.getInstance().DestroyGameObject(collision.gameObject, 0);
			level.audioManager.PlayFX("GolpeNave");
			lifes--;
			if (lifes <= 0) {
				Destroy(gameObject);
			} else {
				Color color = GetComponent<SpriteRenderer>().color;
				color.a *= 0.6f;
				GetComponent<SpriteRenderer>().color = color;
			}
		}
	}
}
