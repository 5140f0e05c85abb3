/*
 * Runs a looping sign on the login screen. Show slides it to markerEnd and starts an idle bob,
 * then a chain of Invoke calls alternates between showing defaultBehaviour and a random game icon.
 * SetCartelReady, HideCartel and ShowCartel each schedule the next, so once Show is called the
 * loop keeps running. Clicks arrive through the static KeyListener event, which Start subscribes
 * to and OnDestroy removes. A click opens the games list only when it hits this very object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CartelMasJuegosLogin : MonoBehaviour {

	public SceneLoginMenuUIController canvasLogin;
	public GameObject defaultBehaviour;
     
	public float animationTime;
	public float durationCartelMove;
	public SpriteRenderer spriteRenderer;
	Vector3 initScaleSpriteRenderer;
	public float idleVariationCartelMove;
	public Transform markerEnd;
	List<ObjectJuego> listJuegos;
	float actualAnimationTime;

    public AudioManager audioManager;

    public AudioClip accelerationSound;
    public AudioClip tvSound;

    public bool isReady = true;


    void Awake()
    {
           // Awake runs before Start, so the AudioManager looked up by object name is ready when
           // Start registers the effects; it replaces any inspector value.
           audioManager = GameObject.Find("SoundManagerBackGround").GetComponent<AudioManager>();
    }

	// Use this for initialization
	void Start () {

        audioManager.AddFX("Acceleration", accelerationSound, 1.0f);
        audioManager.AddFX("TV", tvSound, 1.0f);

        listJuegos = GamesManager.getInstance().GetGamesSubject(GamesManager.Asignaturas.Todos);
	

		KeyListener.StartKeyListener ();
		KeyListener.onLeftPressedWithGameObject += OnClickCartel;
		initScaleSpriteRenderer = spriteRenderer.transform.localScale;

		// Overrides the inspector value. With 2, the icon shows for 0.1–2 s, defaultBehaviour for
		// 0.1–2.1 s, and the icon again for 2–2.5 s.
		animationTime = 2.0f;
	}


	/////////////////////////
	/// Clicks
	/////////////////////////
	void OnClickCartel(Vector3 touchPosition, GameObject touchedObject)
	{
		if (isReady)
		{
			if (touchedObject == null || !touchedObject.name.Contains("Cartel"))
			{
				return;
			}
		
			if (touchedObject == this.gameObject)
			{
				canvasLogin.ClickShowGames ();
			}
		}
	}

	public void Show()
	{
        Debug.Log(audioManager);
        audioManager.PlayFX ("Acceleration");
		defaultBehaviour.SetActive (true);
		float delay = Random.Range (0.0f,0.5f); 
		LeanTween.moveY (this.gameObject, markerEnd.position.y, durationCartelMove).setEase (LeanTweenType.easeOutBack).setDelay(delay);
		// Starts once the entrance tween ends and ping-pongs between markerEnd and a point
		// idleVariationCartelMove below it; SetCartelReady fires at that same moment.
		LeanTween.moveY (this.gameObject, markerEnd.position.y-idleVariationCartelMove, durationCartelMove).setDelay(durationCartelMove+delay).setLoopPingPong ();
		Invoke ("SetCartelReady", durationCartelMove+delay);
	}
	void SetCartelReady()
	{
		isReady = true;
		defaultBehaviour.SetActive (false);
        audioManager.PlayFX("TV");
		SelectRandomIcon ();
		actualAnimationTime = Random.Range (0.1f ,animationTime);
		Invoke ("HideCartel", actualAnimationTime);
	}

	void HideCartel()
	{
		defaultBehaviour.SetActive(true);
        audioManager.PlayFX("TV");
		actualAnimationTime =  Random.Range(0.1f ,animationTime+0.1f);
		Invoke ("ShowCartel", actualAnimationTime);
		SelectRandomIcon ();
	}

	void SelectRandomIcon()
	{
		Texture2D textura = UtilsCustom.getInstance().GetGameTexture(listJuegos[ Random.Range (0, listJuegos.Count)]);
		spriteRenderer.sprite = Sprite.Create(textura, new Rect(0,0, textura.width, textura.height), new Vector2(0.5f, 0.5f), 100.0f);
	}
	void ShowCartel()
	{
		defaultBehaviour.SetActive (false);

		actualAnimationTime =Random.Range (animationTime, animationTime+animationTime*0.25f);
		Invoke ("HideCartel", actualAnimationTime);

	}
    void OnDestroy(){
		KeyListener.onLeftPressedWithGameObject -= OnClickCartel;
    }
}
