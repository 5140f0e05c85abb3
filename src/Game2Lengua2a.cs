/*
 * Builds a throwable fruit for each answer word, spins the hippo group while the game runs, and
 * passes hits and misses on to the level controller. Awake links every hippo child's HipposTrigger
 * back to this object and initialises its thought bubble. Each SetAnswer call replaces the
 * previous fruit with a new one at the bag. HipposTrigger then calls CorrectFruit or FailFruit,
 * depending on which hippo swallowed it.
 */
using UnityEngine;

public class Game2Lengua2a : MonoBehaviour {
	public LevelControllerLengua2a lvl1lengua2;
	public bagtrigger bgtr; 
	public Throw th; 
	public bool leveleasy, hippofaster;
	public int typeQuestion;

	public GameObject geAnswerLevel1;
	
	public Vector3 levelpos;
	private Vector3 bag;
	public GameObject bagpos;
	public GameObject fruit;//fruta

	private GameObject hippos;//hipos parent

	public GameObject bigText;//explicacion

	public SpringJoint2D spring;

	[Header("FRUIT")]
	public Sprite[] fruitSprite;
	public float animvelocity = 10.0f;//10

	void Awake(){

		GameObject background = GameObject.Find("fondo_level2");
		levelpos = background.transform.position - Camera.main.transform.position;

		bagpos = GameObject.Find("bag");
		// The bag position is cached once, and every new fruit spawns there.
		bag = bagpos.transform.position;
		bgtr = bagpos.GetComponent<bagtrigger>();

		hippos = GameObject.Find("hippos");

		// A difficulty of zero keeps the base speed; for example, difficulty 2 turns 10 into 20
		// degrees per second.
		if (lvl1lengua2.getActualDifficulty() != 0)
			animvelocity = animvelocity * lvl1lengua2.getActualDifficulty();

		if (hippos.transform.childCount > 0){
			foreach(Transform child in hippos.transform){
				// Every child of "hippos" must carry a HipposTrigger, because it needs this
				// reference to call PlayFX, CorrectFruit and FailFruit.
				child.GetComponent<HipposTrigger>().distr = this;

				child.GetComponent<HipposTrigger>().GOPensamiento.GetComponent<PensamientoHipopotamoLengua2>().Init();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (lvl1lengua2.startGame) {
			// Spins the whole hippo group around the z axis, at animvelocity degrees per second
			// and only while startGame is true.
			hippos.transform.Rotate (Vector3.forward * Time.deltaTime * animvelocity);	
		}
	}

	public void PlayFX(string Name){
		lvl1lengua2.AudioManager.PlayFX(Name);
	}

	public void SetAnswer (string word) {
		Answer ans = new Answer ();
		ans.setAnswer (word);
		ans.setAnswerIndex (0);
		
		// Destroying the old fruit first keeps only one fruit in play at a time.
		if (fruit != null) {
			GameObject.Destroy (fruit);
		}

		fruit = Instantiator.getInstance ().InstantiateObject (geAnswerLevel1);
		creatingword (fruit, word);
	}
	
	void creatingword (GameObject fruit, string word) {
		fruit.name = "fruit";
		
		fruit.AddComponent <CircleCollider2D> ();
		fruit.AddComponent <Rigidbody2D> ();
		fruit.AddComponent <SpringJoint2D> ();
		fruit.AddComponent <Throw> ();
		
		// With auto-configuration off, the spring keeps the 0.05 distance set below.
		fruit.GetComponent<SpringJoint2D> ().autoConfigureDistance = false;

		th = fruit.GetComponent <Throw> ();
		// HipposTrigger reads this typeQuestion to decide which hippo is correct.
		th.GetComponent<Throw>().typeQuestion = typeQuestion;
		th.GetComponent<Throw>().dist = this;
		th.GetComponent<Throw>().answerText = word;
		
		CircleCollider2D col;
		col = fruit.GetComponent <CircleCollider2D> ();
		col.radius = 1.56f;
		
		// RIGIDBODY
		fruit.GetComponent <Rigidbody2D> ().isKinematic = false;
		fruit.GetComponent <Rigidbody2D> ().drag = 1f;
		fruit.GetComponent <Rigidbody2D> ().mass = 0.5f;
		fruit.GetComponent <Rigidbody2D> ().angularDrag = 0.05f;
		// Zero gravity keeps the fruit floating at the bag until it is thrown.
		fruit.GetComponent <Rigidbody2D> ().gravityScale = 0;
		
		//// SPRING
		spring = fruit.GetComponent <SpringJoint2D> ();

		//this is the position of where the fruit starts
		fruit.transform.position = new Vector2 (bag.x, bag.y);
		
		// With no connected body, the anchor is a world point, so the spring pulls toward the bag
		// spawn point once enabled.
		spring.connectedAnchor = fruit.transform.position;
		spring.distance = 0.05f;
		spring.dampingRatio = 0.5f;
		spring.frequency = 8f;
		spring.enabled = false;

		// The int overload excludes the upper bound, so any sprite index can be picked;
		// fruitSprite must not be empty.
		var rand = Random.Range (0, fruitSprite.Length);
		SpriteRenderer mySprite = (SpriteRenderer) fruit.GetComponent ("SpriteRenderer");
		mySprite.sortingOrder = -7;
		mySprite.sprite = fruitSprite [rand];

		
		GameObject movementCollider = new GameObject ("movementCollider");
		movementCollider.transform.SetParent (fruit.transform);
		movementCollider.transform.localPosition = Vector3.zero;
		movementCollider.transform.localScale = new Vector3 (1, 1, 1);
		// This child collider's radius of 5 is in local units, so it shrinks with the fruit's 0.15
		// scale.
		movementCollider.AddComponent <CircleCollider2D> ().isTrigger = false; 
		movementCollider.GetComponent <CircleCollider2D> ().radius = 5f;
		
		
		// The fruit pops in from zero scale to 0.15 over 0.4 seconds, overshooting slightly.
		fruit.transform.localScale = new Vector3 (0.0f, 0.0f, 0.0f);
		iTween.ScaleTo (fruit, iTween.Hash ("scale", new Vector3 (0.15f,0.15f,0.15f), "time", 0.4f, "onUpdate", "UpdateSize", "easeType", iTween.EaseType.easeOutBack));
	}
	
	public void CorrectFruit(){
		// Once the level is waiting to finish, hits are ignored.
		if(!lvl1lengua2.waitToFinish){
			lvl1lengua2.AudioManager.PlayFX("Hit");
			lvl1lengua2.Correct();
		}
	}
	public void FailFruit(){		
		Instantiator.getInstance().DestroyGameObject(fruit, 0);
		if(!lvl1lengua2.waitToFinish){
			lvl1lengua2.Fail(true);
		}
	}
}
