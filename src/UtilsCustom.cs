/// <summary>
/// Scene-wide helper component reached through getInstance, which finds the GEUtils object or
/// instantiates it from a Resources prefab and caches its UtilsCustom. Its helpers clean titles,
/// cache textures on data objects with fallback resources, wrap and color rich text, and map
/// viewport points onto the plane of a named background object. They also pick respawn points,
/// build padded answer lists, add screen-edge colliders and search the hierarchy.
/// </summary>
public class UtilsCustom : UnityEngine.MonoBehaviour {

	/// <summary>
	/// Because Unity's == treats a destroyed object as null, getInstance looks the object up again
	/// after it is destroyed.
	/// </summary>
	private static UtilsCustom utils;
	public UnityEngine.Sprite textArrow;

	private string charsToReplace = ",.:;¿?¡!(){}[]";
	/// <summary>
	/// Shared cap on font-size steps per wrap call; each wrap method resets it to 100 afterwards.
	/// </summary>
	private int maxTimes = 100;

	public static UtilsCustom getInstance() {
		if (utils == null) {
			UnityEngine.GameObject go = UnityEngine.GameObject.Find("GEUtils");
			if (go == null) {
				go = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/General/GEUtils"), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
				go.name = "GEUtils";
			}

			utils = go.GetComponent<UtilsCustom> ();
		}

		return utils;
	}

	/// <summary>
	/// Null yields an empty string, and the language phrases are removed only outside Freemium
	/// mode. Example there: "Juego: Colores en inglés" loses " en inglés", then the colon, giving
	/// "Juego Colores".
	/// </summary>
	public string RemoveLSPfromName(string actualName) {

		if(actualName != null){
			if(SystemConfig.getInstance().modeCompile != SystemConfig.ModeCompile.Freemium) {
				actualName = actualName.Replace("Aprende Inglés", string.Empty);
				actualName = actualName.Replace(" en inglés", string.Empty);
				actualName = actualName.Replace(" en Inglés", string.Empty);
				// The bare phrase comes last so the longer ones are removed whole rather than
				// leaving " en" behind.
				actualName = actualName.Replace(" Inglés", string.Empty);
			}
			actualName = actualName.Replace(":", string.Empty);
			actualName = actualName.Replace(" | TORRINOR", string.Empty);
			actualName = actualName.Replace("| TORRINOR", string.Empty);
			actualName = actualName.Replace(" |TORRINOR", string.Empty);
			// The spaced variants go before the bare "TORRINOR" removal so that no stray separator
			// is left behind.
			actualName = actualName.Replace("|TORRINOR", string.Empty);
			actualName = actualName.Replace(" – TORRINOR", string.Empty);
			actualName = actualName.Replace(" - TORRINOR", string.Empty);
			actualName = actualName.Replace(" TORRINOR", string.Empty);
		}
		else {
			actualName = string.Empty;
		}

		return actualName;
	}
		

	/// <summary>
	/// Loads the avatar once and caches it on the object; a null, empty or unloadable Avatarurl,
	/// used as a Resources path, gets the default avatar. A null argument gets the default through
	/// a throwaway ObjectAvatar, so nothing is cached for the caller.
	/// </summary>
	public UnityEngine.Texture2D GetAvatarTexture(ObjectAvatar objectAvatar) {
		if(objectAvatar != null) {
			if (objectAvatar.AvatarTexture == null) {
				if (objectAvatar.Avatarurl == null) {
					return objectAvatar.AvatarTexture = UnityEngine.Resources.Load<UnityEngine.Texture2D> ("uploads/avatares/0");
				}

				if (!objectAvatar.Avatarurl.Equals (string.Empty)) {
					objectAvatar.AvatarTexture = UnityEngine.Resources.Load<UnityEngine.Texture2D> (objectAvatar.Avatarurl);
					if (objectAvatar.AvatarTexture == null) {
						objectAvatar.AvatarTexture = UnityEngine.Resources.Load<UnityEngine.Texture2D> ("uploads/avatares/0");
					}
				} else {
					objectAvatar.AvatarTexture = UnityEngine.Resources.Load<UnityEngine.Texture2D> ("uploads/avatares/0");
				}
			}
		}
		else {
			objectAvatar = new ObjectAvatar();
			objectAvatar.AvatarTexture = UnityEngine.Resources.Load<UnityEngine.Texture2D> ("uploads/avatares/0");
		}

		return objectAvatar.AvatarTexture;
	}

	/// <summary>
	/// Same load-once caching as GetAvatarTexture with an error icon as fallback, but Iconourl must
	/// be non-null since Equals is called on it.
	/// </summary>
	public UnityEngine.Texture2D GetGameTexture(ObjectJuego objectJuego) {
		//Cogemos la tectura (del juego):
		if (objectJuego.IconoTexture2d == null) {
			if (!objectJuego.Iconourl.Equals (string.Empty)) {
				objectJuego.IconoTexture2d = UnityEngine.Resources.Load<UnityEngine.Texture2D> (objectJuego.Iconourl);
				if (objectJuego.IconoTexture2d == null) {
					objectJuego.IconoTexture2d = UnityEngine.Resources.Load<UnityEngine.Texture2D> ("uploads/juegos/GENERICO_ERROR");
				}
			} else {
				objectJuego.IconoTexture2d = UnityEngine.Resources.Load<UnityEngine.Texture2D> ("uploads/juegos/GENERICO_ERROR");
			}
		}
		return objectJuego.IconoTexture2d;
	}

	/// <summary>
	/// Unachieved entries get the default medal, and that texture stays cached after Conseguido
	/// turns true until LogroTexture2d is cleared.
	/// </summary>
	public UnityEngine.Texture2D GetLogroTexture(ObjectLogro objectlogro) {
		if (objectlogro.LogroTexture2d == null) {
			if (objectlogro.Conseguido) {
				if (!objectlogro.Logrourl.Equals (string.Empty)) {
					objectlogro.LogroTexture2d = UnityEngine.Resources.Load<UnityEngine.Texture2D> (objectlogro.Logrourl);
					if (objectlogro.LogroTexture2d == null) {
						objectlogro.LogroTexture2d = UnityEngine.Resources.Load<UnityEngine.Texture2D> ("uploads/medallas/0");
					}
				} else {
					objectlogro.LogroTexture2d = UnityEngine.Resources.Load<UnityEngine.Texture2D> ("uploads/medallas/0");
				}
			} else {
				objectlogro.LogroTexture2d = UnityEngine.Resources.Load<UnityEngine.Texture2D> ("uploads/medallas/0");
			}
		}
		return objectlogro.LogroTexture2d;
	}

	/// <summary>
	/// Greedy wrap on spaces: a word joins the line, with a leading space, while the result stays
	/// within lineLength; otherwise the line ends with a newline and the word starts the next.
	/// Example, lineLength 10, "uno dos tres cuatro": " uno dos" is 8, adding tres makes 13, "tres
	/// cuatro" is 11, giving "uno dos\ntres\ncuatro".
	/// </summary>
	public string ResolveTextSize(string input, int lineLength) {
		string[] wordsSeparatedBySpaces = input.Split(new char[] { ' ' });
		string lineDone = string.Empty, lineActive = string.Empty;

		foreach (string wrapWord in wordsSeparatedBySpaces)
		{
			if (wrapWord.Contains("\n"))
			{
				lineDone = lineDone + lineActive + " " + wrapWord;
				lineActive = string.Empty;
			}
			else
			{
				string finalText = lineActive + " " + wrapWord;
				if (finalText.Length > lineLength)
				{
					lineDone = lineDone + lineActive + "\n";
					lineActive = wrapWord;
				}
				else
				{
					lineActive = finalText;
				}
			}
		}

		lineDone += lineActive;
		// Drops the leading space, or the newline when the first word alone was too long, that the
		// first word brought; empty input comes back empty.
		return lineDone.Substring (1, lineDone.Length - 1);
	}

	/// <summary>
	/// Rotates s1 about z so its local x axis points from s2 toward s1, or back toward s2 when tail
	/// subtracts 180; s1 at (0,1) and s2 at the origin give 90 degrees.
	/// </summary>
	public void FacingSprite(UnityEngine.GameObject s1, UnityEngine.GameObject s2, bool tail) {
        UnityEngine.Vector3 relativePos = s1.transform.position - s2.transform.position;

		relativePos = new UnityEngine.Vector3 (relativePos.x, relativePos.y, 0);
		relativePos.Normalize ();
		// Normalize gives zero for coincident points, leaving s1's rotation unchanged.
		if (relativePos != UnityEngine.Vector3.zero){
			float angle = UnityEngine.Mathf.Atan2 (relativePos.y, relativePos.x) * 180f / UnityEngine.Mathf.PI;
			if (!tail){
				s1.transform.localEulerAngles = new UnityEngine.Vector3 (0, 0, angle);
			} else{
				s1.transform.localEulerAngles = new UnityEngine.Vector3 (0, 0, angle - 180);
			}


		}


	}

	/// <summary>
	/// Each entry of texts is stripped of old color tags, colored whole and then wrapped, so the
	/// tags count toward lineLength: 23 characters with the default color. Having no spaces, they
	/// stay attached to their words.
	/// </summary>
	public string TextColorAndPutInLine(string principalText, System.Collections.Generic.List<string> texts, string principalTextColor = "#09FF00", string textsColor = "#FFFFFF", int initialCharToPaint = 0, int nCharToPaint = -1, int lineLength = 70) {
		
		string principal = "<color=" + principalTextColor + ">" + principalText + "</color>";
		string final = principal;

		for (int i = 0; i < texts.Count; i++) {
			final += '\n' + ResolveTextSize(ChangeTextPartialColor(texts[i], textsColor, 0, -1), lineLength);
		}
			
		return final;
	}

	/// <summary>
	/// Example: "hola mundo", "red", 5, 5 gives "hola &lt;color=red&gt;mundo&lt;/color&gt;".
	/// </summary>
	public string ChangeTextPartialColor(string text, string color, int initialCharToPaint = 0, int nCharToPaint = -1) {
		text = CleanWordColor(text);
		// -1 means the whole length, which fits only from start 0; with a later start pass an
		// explicit count that stays within the text, or Substring throws.
		if(nCharToPaint == -1)
			nCharToPaint = text.Length;
		if(initialCharToPaint == 0)
			return "<color="+color+">" + text.Substring(initialCharToPaint, nCharToPaint)+ "</color>" + text.Substring(initialCharToPaint + nCharToPaint);
		return text.Substring(0, initialCharToPaint)+ "<color="+color+">" + text.Substring(initialCharToPaint, nCharToPaint) + "</color>" + text.Substring(initialCharToPaint + nCharToPaint);
	}

	/// <summary>
	/// Text without an opening color tag is returned untouched, even if it holds a stray closing
	/// tag.
	/// </summary>
	public string CleanWordColor(string text) {
		int initTagColor = text.IndexOf("<color=");
		if (initTagColor >= 0)
		{
			text = System.Text.RegularExpressions.Regex.Replace(text, @"</color>", string.Empty);
			// The pattern stops at the first ">" after each "<color=", so only the opening tags
			// are removed and plain text between tags is kept.
			text = System.Text.RegularExpressions.Regex.Replace(text, @"<color=[^>]*>", string.Empty);
		}
		return text;
	}

	/// <summary>
	/// "¡Hola, mundo!" becomes "Hola mundo"; spaces and letters stay.
	/// </summary>
	public string CleanWord(string word) {
		for (int i = 0; i < charsToReplace.Length; i++) {
			word = word.Replace (charsToReplace [i].ToString(), string.Empty);
		}
		return word;
	}

	/// <summary>
	/// Degrees from +x toward +y, between -180 and 180, ignoring z; (0,0) to (1,1) gives 45.
	/// </summary>
	public float GetAngleBetweenTwoPoints(UnityEngine.Vector3 startPoint, UnityEngine.Vector3 endPoint) {
		UnityEngine.Vector3 dir = endPoint - startPoint; // direction
		float angle = UnityEngine.Mathf.Atan2( dir.y, dir.x ) * 180f / UnityEngine.Mathf.PI;

		return angle;
	}

	/// <summary>
	/// The address must end in 2 to 4 letters or 1 to 3 digits after dotted labels or a bracketed
	/// numeric prefix; any exception, such as from a null email, yields false.
	/// </summary>
	public bool IsValidEmail(string email) {
		try
		{
			// Return true if email is in valid e-mail format.
			return System.Text.RegularExpressions.Regex.IsMatch(email, 
				@"^([\w-\.]+)@((\[[0-9]{1,3}" + 
				@"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$"); 
		}
		catch 
		{
			return false;
		}
	}

	// Devuelve true si width / height es 4:3 o superior, si la puntuación se acerca a 1 o 0 es cuadrada
	public bool IsSquaredScreen() {
		// 1.777778 es 4:3 (padMini) respecto a 16:9 (iphone 5)
		float divisor = 1.7777778F;

		// Example: 2048x1536 gives 1.333/1.778 = 0.75, true; 1136x640 gives about 0.998, false.
		// Any portrait screen, with a ratio below 1, also returns true.
		float calculator =  (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;


		float numScreenRel = calculator/divisor;

		return numScreenRel <= 0.76F; // 0.75f = 4:3 * 80% = change the 80% by the desired relation

	}

	/// <summary>
	/// The z offset from the main camera serves as the ViewportToWorldPoint depth, putting points
	/// on that object's plane; -1 marks a missing object.
	/// </summary>
	public float GetCameraDistance(string objectName = "fondo_level") {
		UnityEngine.GameObject fondo_level = UnityEngine.GameObject.Find(objectName);
		if (fondo_level == null)
			return (-1);
		return (fondo_level.transform.position - UnityEngine.Camera.main.transform.position).z;
	}

	public UnityEngine.Vector3 ScreenPositionVP(float xpos = 0.5f, float ypos = 0.5f, string objectName = "fondo_level") {
		return UnityEngine.Camera.main.ViewportToWorldPoint (new UnityEngine.Vector3 (xpos, ypos, GetCameraDistance (objectName)));
	}

	public object ChooseRandomlyBetweenTwoObjects(object x, object y) {
		// Range excludes 50, so x wins 25 of 50 outcomes; callers unbox the result.
		return UnityEngine.Random.Range (0, 50) < 25 ? x : y;
	}

	public UnityEngine.Vector2 GetForceToCenter(UnityEngine.GameObject entity, float minVelocity, float maxVelocity) {
		// Normalizing happens in 3D before the Vector2 conversion drops z, so a z offset shortens
		// the result below the drawn speed.
		return (ScreenPositionVP(0.5f, 0.5f, "fondo_level") - entity.transform.position).normalized * UnityEngine.Random.Range(minVelocity, maxVelocity);
	}

	/// <summary>
	/// Per axis, two candidates are drawn outside ge's square of half-size dist and within the
	/// viewport band, and one is picked at random; when the square passes one screen bound, both
	/// come from the other side. Example: bounds at world x -5 and 5, ge.x 4, dist 2 give mX1 2 and
	/// mX2 6; 6 passes 5, so both come from Range(-5, 2).
	/// </summary>
	public UnityEngine.Vector3 Respawner(UnityEngine.Vector3 ge, float x1 = 0, float x2 = 0, float y1 = 0, float y2 = 0, float dist = 0) {
		
		float mX1 = ge.x - dist;
		float mX2 = ge.x + dist;
		float mY1 = ge.y - dist;
		float mY2 = ge.y + dist;
		float X = 0f;
		float Y = 0f;

		float RX_1 = 0f;
		float RX_2 = 0f;
		float RY_1 = 0f;
		float RY_2 = 0f;
		float newXPos = 0f;
		float newYPos = 0f;



		RX_1 = (mX1 <= this.ScreenPositionVP(x1, 0.5f, "fondo_level").x) ? UnityEngine.Random.Range(mX2, ScreenPositionVP(x2, 0.5f, "fondo_level").x) : UnityEngine.Random.Range(ScreenPositionVP(x1, 0.5f, "fondo_level").x, mX1) ;
		RX_2 = (mX2 >= this.ScreenPositionVP(x2, 0.5f, "fondo_level").x) ? UnityEngine.Random.Range(ScreenPositionVP(x1, 0.5f, "fondo_level").x, mX1) : UnityEngine.Random.Range(mX2, ScreenPositionVP(x2, 0.5f, "fondo_level").x); ;
		RY_1 = (mY1 <= this.ScreenPositionVP(x1, y1, "fondo_level").y) ? UnityEngine.Random.Range(mY2, ScreenPositionVP(x1, y2, "fondo_level").y) : UnityEngine.Random.Range(ScreenPositionVP(x1, y1, "fondo_level").y, mY1);
		RY_2 = (mY2 >= this.ScreenPositionVP(x2, y2, "fondo_level").y) ? UnityEngine.Random.Range(ScreenPositionVP(x1, y1, "fondo_level").y, mY1) : UnityEngine.Random.Range(mY2, ScreenPositionVP(x1, y2, "fondo_level").y); ;



		newXPos = (float)ChooseRandomlyBetweenTwoObjects (RX_1, RX_2);
		newYPos = (float)ChooseRandomlyBetweenTwoObjects (RY_1, RY_2);
		X = newXPos;
		Y = newYPos;


		return new UnityEngine.Vector3(X,Y,1);
	}

	/// <summary>
	/// Keeps, in input order, candidates outside ge's square on both axes, edges counting as
	/// outside, and strictly inside the viewport. Example: with ge at the origin and dist 1.5,
	/// (2,0) fails since its y is inside, while (2,2) passes if on screen.
	/// </summary>
	public System.Collections.Generic.List<UnityEngine.GameObject> RespawnerWithSpecificPositions(UnityEngine.Vector3 ge, System.Collections.Generic.List<UnityEngine.GameObject> availablePositions, float dist = 1.5f) {

		float quadraX1 = ge.x - dist;
		float quadraX2 = ge.x + dist;
		float quadraY1 = ge.y - dist;
		float quadraY2 = ge.y + dist;

		System.Collections.Generic.List<UnityEngine.GameObject> newAvailablePositions = new System.Collections.Generic.List<UnityEngine.GameObject> ();

		for (int i = 0; i < availablePositions.Count; i++) {
			if (isFarFromHead (availablePositions, quadraX1, quadraX2, quadraY1, quadraY2, i) && this.isInsideViewPort(availablePositions[i].transform.position)) {
				newAvailablePositions.Add (availablePositions [i]);
			}
		}

		return newAvailablePositions;

	}

    private bool isInsideViewPort(UnityEngine.Vector3 position) {
		UnityEngine.Vector3 bounds = UnityEngine.Camera.main.WorldToViewportPoint(position);
		return (bounds.x > 0 && bounds.x < 1 && bounds.y < 1 && bounds.y > 0);
	}

	private static bool isFarFromHead(System.Collections.Generic.List<UnityEngine.GameObject> availablePositions, float newX1, float newX2, float newY1, float newY2, int i) {
		return (availablePositions [i].transform.position.x <= newX1 || availablePositions [i].transform.position.x >= newX2)
			&& (availablePositions [i].transform.position.y <= newY1 || availablePositions [i].transform.position.y >= newY2);
	}

	/// <summary>
	/// stringToFind matches literally; the first count matches become the colored textToAdd, -1
	/// meaning all. Example: "a b a", "a", "X" gives "&lt;color=lime&gt;X&lt;/color&gt; b a".
	/// </summary>
	public string ReplaceString(string textToChange, string stringToFind, string textToAdd, string newTextColor = "lime", int count = 1) {
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(System.Text.RegularExpressions.Regex.Escape(stringToFind));
		textToChange = regex.Replace(textToChange, "<color="+newTextColor+">"+ textToAdd + "</color>", count);
		return textToChange;
	}
		
	/// <summary>
	/// Shrinks fontSize one step at a time until the rendered width plus wrapText fits the
	/// collider, for at most maxTimes steps.
	/// </summary>
	public void WrapTextToCollider(UnityEngine.TextMesh GETextMesh, UnityEngine.Collider2D GECollider, float wrapText = 0) {
		while (maxTimes > 0 && GETextMesh.GetComponent<UnityEngine.Renderer>().bounds.size.x + wrapText > GECollider.bounds.size.x) {
			GETextMesh.fontSize--;
			maxTimes--;
		}
		maxTimes = 100;
    }

    /// <summary>
    /// Same loop as WrapTextToCollider, measured against a renderer.
    /// </summary>
    public void WrapTextToRenderer(UnityEngine.TextMesh GETextMesh, UnityEngine.Renderer GECRenderer, float wrapText = 0) {
		// maxTimes caps the shrink loop here as well, and is reset afterwards for the next call.
		while (maxTimes > 0 && GETextMesh.GetComponent<UnityEngine.Renderer>().bounds.size.x + wrapText > GECRenderer.bounds.size.x) {
			GETextMesh.fontSize--;
			maxTimes--;
		}
		maxTimes = 100;
    }

	/// <summary>
	/// Returns a new list shuffled through a permutation of 0..Count-1; null comes back as null,
	/// and an empty list as a new empty list.
	/// </summary>
	public System.Collections.Generic.List<Answer> RandomOrderAnswerList (System.Collections.Generic.List<Answer> list) {
		System.Collections.Generic.List<Answer> list2 = new System.Collections.Generic.List<Answer> ();
		if (list != null) {
			if (list.Count > 0) {
				int[] positions =  this.GetUniqueRandomInt (list.Count, 0, list.Count);
				for (int i = 0, c = positions.Length; i < c; i++) {
					list2.Add (list [positions [i]]);
				}
			}
			return list2;
		}
		return list;
	}

	/// <summary>
	/// Answers carry their index in respuestas. String responses are all returned, the correct one
	/// included; otherwise values are boxed ints, the correct one is kept only with
	/// returnCorrectAnswer, and extraFails invented values are appended beyond the extremes.
	/// </summary>
	public System.Collections.Generic.List<Answer> GetAnswersRandomMath(JugadaRespuestasGeneral listJugadasRespuestasAux, int extraFails = 0, bool onlyPositive = false, bool returnCorrectAnswer = true) {

		System.Collections.Generic.List<Answer> listAnswers = new System.Collections.Generic.List<Answer> ();

		if (listJugadasRespuestasAux.respuestas.Count > 0) {
			if (listJugadasRespuestasAux.respuestas [0] is string) {
				for (int i = 0; i < listJugadasRespuestasAux.respuestas.Count; i++) {
					Answer answerAux = new Answer ();
					answerAux.setAnswer (string.Empty + listJugadasRespuestasAux.respuestas [i].ToString ());
					answerAux.setAnswerIndex (i);
					listAnswers.Add (answerAux);
				}
				return listAnswers;
			} else {

				Answer minAnswer = new Answer ();
				Answer maxAnswer = new Answer ();
				int minAnswerValue = 0;
				int maxAnswerValue = 0;
				int valueCorrect = 0;

				// Min and max start at the correct value, so they end as the extremes of all
				// responses; minAnswer and maxAnswer are set only by wrong values beyond it.
				for (int i = 0; i < listJugadasRespuestasAux.respuestas.Count; i++) {
					if (listJugadasRespuestasAux.indicerespuestacorrecta [0] == i) {
						minAnswerValue = (int)listJugadasRespuestasAux.respuestas [i];
						maxAnswerValue = (int)listJugadasRespuestasAux.respuestas [i];
						valueCorrect = (int)listJugadasRespuestasAux.respuestas [i];
					}
				}

				for (int i = 0; i < listJugadasRespuestasAux.respuestas.Count; i++) {
					if (listJugadasRespuestasAux.indicerespuestacorrecta [0] != i) {
						if ((int)listJugadasRespuestasAux.respuestas [i] < minAnswerValue) {
							minAnswerValue = (int)listJugadasRespuestasAux.respuestas [i];
							minAnswer.setAnswer (string.Empty + listJugadasRespuestasAux.respuestas [i].ToString ());
							minAnswer.setAnswerIndex (i);
						}

						if ((int)listJugadasRespuestasAux.respuestas [i] > maxAnswerValue) {
							maxAnswerValue = (int)listJugadasRespuestasAux.respuestas [i];
							maxAnswer.setAnswer (string.Empty + listJugadasRespuestasAux.respuestas [i].ToString ());
							maxAnswer.setAnswerIndex (i);
						}
					}
				}

				for (int i = 0; i < listJugadasRespuestasAux.respuestas.Count; i++) {
					Answer answerAux = new Answer ();
					answerAux.setAnswer (string.Empty + listJugadasRespuestasAux.respuestas [i].ToString ());
					answerAux.setAnswerIndex (i);

					if (listJugadasRespuestasAux.indicerespuestacorrecta [0] == i && returnCorrectAnswer) {
						listAnswers.Add (answerAux);
					} else if (listJugadasRespuestasAux.indicerespuestacorrecta [0] != i) {
						listAnswers.Add (answerAux);
					}
				}

				// With the correct value strictly inside, even steps go to min - i - 1 and odd
				// ones to max + i + 1, all above under onlyPositive. Example: 3, 5, 8 with 5
				// correct and extraFails 3 add 2, 10, 0.
				for (int i = 0; i < extraFails; i++) {
					if (valueCorrect != minAnswerValue && valueCorrect != maxAnswerValue) {
						if (i % 2 == 0 && !onlyPositive) {
							Answer answerAux = new Answer ();
							answerAux.setAnswer (string.Empty + (minAnswerValue - i - 1).ToString ());
							// Every invented answer takes minAnswer's index, whichever side it
							// lies on.
							answerAux.setAnswerIndex (minAnswer.getAnswerIndex ());

							listAnswers.Add (answerAux);
						} else {
							Answer answerAux = new Answer ();
							answerAux.setAnswer (string.Empty + (maxAnswerValue + i + 1).ToString ());
							answerAux.setAnswerIndex (minAnswer.getAnswerIndex ());

							listAnswers.Add (answerAux);
						}
					} else if (valueCorrect != minAnswerValue && !onlyPositive) {
						Answer answerAux = new Answer ();
						answerAux.setAnswer (string.Empty + (minAnswerValue - i - 1).ToString ());
						answerAux.setAnswerIndex (minAnswer.getAnswerIndex ());

						listAnswers.Add (answerAux);
					} else if (valueCorrect != maxAnswerValue || (onlyPositive && valueCorrect != minAnswerValue)) {
						Answer answerAux = new Answer ();
						answerAux.setAnswer (string.Empty + (maxAnswerValue + i + 1).ToString ());
						answerAux.setAnswerIndex (minAnswer.getAnswerIndex ());

						listAnswers.Add (answerAux);
					}
				}
			}
		}

		return listAnswers;
	}

	/// <summary>
	/// Appends extraFails entries by cycling through the wrong answers, reusing their Answer
	/// instances. Example: a, b, c with a correct and extraFails 3 give a, b, c, b, c, b.
	/// extraFails above 0 needs at least one wrong answer.
	/// </summary>
	public System.Collections.Generic.List<Answer> GetAnswersDuplicateFails(JugadaRespuestasGeneral listJugadasRespuestasAux, int extraFails = 0) {

		System.Collections.Generic.List<Answer> listAnswers = new System.Collections.Generic.List<Answer> ();

		System.Collections.Generic.List<Answer> listFails = new System.Collections.Generic.List<Answer>();

		int posFails = 0;

		Answer answerAux = new Answer ();
		if (listJugadasRespuestasAux.respuestas.Count > 0) {
			for (int i = 0; i < listJugadasRespuestasAux.respuestas.Count; i++) {
				answerAux = new Answer ();
				answerAux.setAnswer(listJugadasRespuestasAux.respuestas[i].ToString());
				answerAux.setAnswerIndex (i);
				listAnswers.Add (answerAux);

				if (listJugadasRespuestasAux.indicerespuestacorrecta [0] != i) {
					listFails.Add (answerAux);
					posFails++;
				}

			}

			if (extraFails != 0) {
				posFails = 0;
				for (int a = 0; a < extraFails; a++) {
					if (posFails >= listFails.Count) {
						posFails = 0;
					}
					listAnswers.Add (listFails [posFails]);
					posFails++;
				}
			}

		}

		return listAnswers;
	}

	/// <summary>
	/// Adds four kinematic box-collider walls as children of a new ScreenCenter object at the
	/// viewport center; each offset shifts its wall along its axis. Walls are placed before
	/// parenting, keeping world positions, and destroying the returned object removes them. Each
	/// call builds a new set.
	/// </summary>
	public UnityEngine.GameObject CalculateScreenLimits(float limitTopY = 0, float limitBottonY = 0, float limitRightX = 0, float limitLeftX = 0) {

		//Point in the center
		UnityEngine.GameObject centerScreen;
		UnityEngine.Vector3 pos = UnityEngine.Camera.main.ViewportToWorldPoint(new UnityEngine.Vector3(0.5f, 0.5f, 1f));
		centerScreen = new UnityEngine.GameObject("ScreenCenter");
		centerScreen.transform.position = pos;
		//Top Limit

		UnityEngine.GameObject limitTop = new UnityEngine.GameObject("limitTop");

		UnityEngine.BoxCollider2D collider_top = limitTop.AddComponent<UnityEngine.BoxCollider2D>();
		collider_top.size = new UnityEngine.Vector2(23,1);

		limitTop.AddComponent<UnityEngine.Rigidbody2D>().isKinematic = true;


		// The top wall sits at three quarters of the viewport height, not the top edge, before
		// limitTopY is added.
		pos = new UnityEngine.Vector3(0.5f, 0.75f, 0f);
		float x = UnityEngine.Camera.main.ViewportToWorldPoint(pos).x;
		float y = UnityEngine.Camera.main.ViewportToWorldPoint(pos).y;
		float z = UnityEngine.Camera.main.ViewportToWorldPoint(pos).z;
		limitTop.transform.position = new UnityEngine.Vector3(0f, y + limitTopY, z);
		limitTop.transform.eulerAngles = new UnityEngine.Vector3(0f, 0f, 180f);
		limitTop.transform.parent = centerScreen.transform;


		//Botton Limit

		UnityEngine.GameObject limitBotton = new UnityEngine.GameObject("limitBotton");

		UnityEngine.BoxCollider2D collider_botton = limitBotton.AddComponent<UnityEngine.BoxCollider2D>();
		collider_botton.size = new UnityEngine.Vector2(23,1);

		limitBotton.AddComponent<UnityEngine.Rigidbody2D>().isKinematic = true;

		pos = new UnityEngine.Vector3(0.5f, 0f, 0f);
		x = UnityEngine.Camera.main.ViewportToWorldPoint(pos).x;
		y = UnityEngine.Camera.main.ViewportToWorldPoint(pos).y;
		z = UnityEngine.Camera.main.ViewportToWorldPoint(pos).z;
		limitBotton.transform.position = new UnityEngine.Vector3(0f, y + limitBottonY, z);
		limitBotton.transform.parent = centerScreen.transform;

		//Right Limit

		UnityEngine.GameObject limitRight = new UnityEngine.GameObject("limitRight");

		UnityEngine.BoxCollider2D collider_right = limitRight.AddComponent<UnityEngine.BoxCollider2D>();
		collider_right.size = new UnityEngine.Vector2(1,23);

		limitRight.AddComponent<UnityEngine.Rigidbody2D>().isKinematic = true;

		pos = new UnityEngine.Vector3(1f, 0.5f, 0f);
		x = UnityEngine.Camera.main.ViewportToWorldPoint(pos).x;
		y = UnityEngine.Camera.main.ViewportToWorldPoint(pos).y;
		z = UnityEngine.Camera.main.ViewportToWorldPoint(pos).z;
		limitRight.transform.position = new UnityEngine.Vector3(x + limitRightX, y, z);
		limitRight.transform.parent = centerScreen.transform;

		//Left Limit

		UnityEngine.GameObject limitLeft = new UnityEngine.GameObject("limitLeft");

		UnityEngine.BoxCollider2D collider_left = limitLeft.AddComponent<UnityEngine.BoxCollider2D>();
		collider_left.size = new UnityEngine.Vector2(1,23);

		limitLeft.AddComponent<UnityEngine.Rigidbody2D>().isKinematic = true;

		pos = new UnityEngine.Vector3(0f, 0.5f, 0f);
		x = UnityEngine.Camera.main.ViewportToWorldPoint(pos).x;
		y = UnityEngine.Camera.main.ViewportToWorldPoint(pos).y;
		z = UnityEngine.Camera.main.ViewportToWorldPoint(pos).z;
		// limitLeftX shifts the left wall along x.
		limitLeft.transform.position = new UnityEngine.Vector3(x + limitLeftX, y, z);
		limitLeft.transform.parent = centerScreen.transform;
		return centerScreen;
    }

	/// <summary>
	/// Direct children only, in sibling order; null gives an empty list.
	/// </summary>
	public System.Collections.Generic.List<UnityEngine.GameObject> GetGameObjectChilds (UnityEngine.GameObject ge) {
		System.Collections.Generic.List<UnityEngine.GameObject> list = new System.Collections.Generic.List<UnityEngine.GameObject> ();
		if(ge != null) {
			foreach (UnityEngine.Transform child in ge.transform) {
				list.Add (child.gameObject);
			}
		}
		return list;
	}

	//SEARCHS A	GAMEOBJECT WITH SpriteRenderer FROM SCENE AND RETURN IT. IF NOT RETURNS NULL
	public UnityEngine.GameObject GetBackgroundGame(string nameBackgroundSpriteRenderer = "fondo_level") {

		UnityEngine.GameObject backgroundGame = UnityEngine.GameObject.Find (nameBackgroundSpriteRenderer);
		if (backgroundGame != null && (bool)backgroundGame.GetComponent<UnityEngine.SpriteRenderer>()) {
			return backgroundGame;
		}

		return null;
	}
		
	/// <summary>
	/// Draws count distinct ints from [startRange, endRange) minus forbiddenNumbers, removing each
	/// from the pool. Bad arguments log and return null, count 0 included. Example: count 3 over
	/// 0..5 with 2 forbidden picks three of 0, 1, 3, 4.
	/// </summary>
	public int[] GetUniqueRandomInt(int count, int startRange, int endRange, System.Collections.Generic.List<int> forbiddenNumbers = null) {


		if(endRange <= startRange) {
			UnityEngine.Debug.LogError("Invalid Range: 'endRange' should be always larger than 'startRange'.");
			return null;
		}

		if (forbiddenNumbers != null) {
			if (count > (endRange - startRange - forbiddenNumbers.Count)) {
				UnityEngine.Debug.LogError("Number 'count' is larger than range: Use a lower count value or increase the range. Check the forbiddenNumbers count.");
				return null;
			}
		} else if (count > (endRange - startRange)) {
			UnityEngine.Debug.LogError("Number 'count' is larger than range: Use a lower count value or raise the range.");
			return null;
		}

		if (count < 1) {
			UnityEngine.Debug.LogError("Number 'count' is lower than 1: 1 is the minimum possible value.");
			return null;
		}

		int[] result = new int[count];
		System.Collections.Generic.List<int> numbers = new System.Collections.Generic.List<int>();

		for (int i = 0, l = endRange - startRange; i < l; i++) {
			numbers.Add(startRange + i);
		}

		if (forbiddenNumbers != null) {
			for (int i = 0; i < forbiddenNumbers.Count; i++) {
				if (numbers.Contains (forbiddenNumbers [i])) {
					numbers.Remove (forbiddenNumbers [i]);
				}
			}
		}

		for (int i = 0; i < count; i++)
		{
			result[i] = numbers[UnityEngine.Random.Range(0, numbers.Count)];
			numbers.Remove(result[i]);
		}

		return result;
	}

	/// <summary>
	/// Depth-first, returning the first name match or null. With alternativeGO, only it and its
	/// descendants are searched; otherwise the descendants of go's root are searched, the root
	/// itself excluded.
	/// </summary>
	public UnityEngine.GameObject SearchInFamily(UnityEngine.GameObject go, string name, UnityEngine.GameObject alternativeGO = null) {
		UnityEngine.GameObject findedGO  = null;

		if (alternativeGO != null) {
			if (StringCompare.IsEqual((alternativeGO).name, name)) {
				return findedGO = alternativeGO;
			}


			if (alternativeGO.transform.childCount > 0) {
				findedGO = SearchSonsInGO (alternativeGO, name);
			}

			if (findedGO != null) {
				return findedGO;
			}
		} else {
			foreach (UnityEngine.Transform go_transform in go.transform.root) {
				if (StringCompare.IsEqual (go_transform.name, name)) {
					return findedGO = go_transform.gameObject;
				}

				if (go_transform.childCount > 0) {
					findedGO = SearchSonsInGO (go_transform.gameObject, name);
				}

				if (findedGO != null) {
					return findedGO;
				}
			}
		}


		return findedGO;
	}

	/// <summary>
	/// Preorder recursion; go's own name is not compared.
	/// </summary>
	UnityEngine.GameObject SearchSonsInGO(UnityEngine.GameObject go, string name) {
		UnityEngine.GameObject findedGO  = null;

		foreach (UnityEngine.Transform go_transform in go.transform) {
			if(StringCompare.IsEqual(go_transform.name, name)) {
				return findedGO = go_transform.gameObject;
			} 

			if (go_transform.childCount > 0) {
				findedGO = SearchSonsInGO (go_transform.gameObject, name);	
			}

			if (findedGO != null) {
				return findedGO;
			}

		}

		return findedGO;
	}

	/// <summary>
	/// Highest sibling index, or null without children.
	/// </summary>
	public UnityEngine.GameObject LastChildInGameObject(UnityEngine.GameObject father) {
		UnityEngine.GameObject lastChild = null;

		if (father.transform.childCount > 0) {
			lastChild = (father.transform.GetChild (father.transform.childCount - 1)).gameObject;
		}

		return lastChild;
	}
}
