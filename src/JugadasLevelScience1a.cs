/*
 * Builds four fixed lists of JugadaRespuestasGeneral entries and shares them through a lazily
 * created static instance. Each entry pairs a text with a one-element object list holding an id,
 * plus a sixth argument from 1 to 4 that groups entries; every other argument is identical in all
 * entries. LevelMoves4 repeats, in order, the entries of the first three lists as newly
 * constructed objects. Callers read the lists through getInstance, and ResetJugadasLevel swaps in
 * a fresh instance.
 */
using System.Collections.Generic;

public class JugadasLevelScience1a  {
	/// <summary>
	/// Null until the first getInstance call; after ResetJugadasLevel replaces it, references taken
	/// earlier still point at the old lists.
	/// </summary>
	private static JugadasLevelScience1a instance;
	/// <summary>
	/// Each field gets its own List object from the constructor, and the order inside it is the
	/// order of the Add calls below, since nothing here shuffles or sorts.
	/// </summary>
	public List<JugadaRespuestasGeneral> LevelMoves1,LevelMoves2,LevelMoves3,LevelMoves4;



	/// <summary>
	/// One local variable is reused for all four lists; it gets a new List after each field takes
	/// its reference, so filling the next list never alters the previous one.
	/// </summary>
	public JugadasLevelScience1a(){
		List<JugadaRespuestasGeneral> levelMoves =new List<JugadaRespuestasGeneral>();

		// LevelMoves1 gets seven entries, all with sixth argument 1, whose ids run 2, 3, 8, 10,
		// 14, 15, 5.
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la cara!", new List<object>(){2},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el pelo!", new List<object>(){3},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el codo!", new List<object>(){8},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el hombro!", new List<object>(){10},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el cuello!", new List<object>(){14},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el brazo!", new List<object>(){15},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el codo!", new List<object>(){5},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		LevelMoves1 = levelMoves;

		// Without this reassignment the Adds below would append to the list already stored in
		// LevelMoves1.
		levelMoves =new List<JugadaRespuestasGeneral>();
		// LevelMoves2 gets ten entries: six with sixth argument 2, then four with 3.
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el corazon!", new List<object>(){25},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el cerebro!", new List<object>(){26},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la piel!", new List<object>(){27},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el estomago!", new List<object>(){28},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca los dientes!", new List<object>(){29},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		// This entry carries the same id 29 as the one before it.
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la lengua!", new List<object>(){29},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		// From here the sixth argument becomes 3, though these entries still go into LevelMoves2.
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la uña!", new List<object>(){21},
				new List<int>(){0}, new List<int>(), 3, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la muñeca!", new List<object>(){6},
				new List<int>(){0}, new List<int>(), 3, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Dedo de la mano!", new List<object>(){19},
				new List<int>(){0}, new List<int>(), 3, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la mano!", new List<object>(){4},
				new List<int>(){0}, new List<int>(), 3, new List<int>(), 0,-1)
		);
		LevelMoves2 = levelMoves;

		// LevelMoves3 gets six entries, all with sixth argument 4.
		levelMoves =new List<JugadaRespuestasGeneral>();
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la pierna!", new List<object>(){17},
				new List<int>(){0}, new List<int>(), 4, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el pie!", new List<object>(){18},
				new List<int>(){0}, new List<int>(), 4, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el dedo pie!", new List<object>(){20},
				new List<int>(){0}, new List<int>(), 4, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la rodilla!", new List<object>(){7}, new List<int>(){0},
				new List<int>(), 4, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la cintura!", new List<object>(){16}, new List<int>(){0},
				new List<int>(), 4, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el Culo!", new List<object>(){22}, new List<int>(){0},
				new List<int>(), 4, new List<int>(), 0,-1)
		);
		LevelMoves3 = levelMoves;

		// LevelMoves4 rebuilds the entries of LevelMoves1, 2 and 3 in that order, 7 + 10 + 6 = 23
		// entries, as separate objects, so changing an entry in one list does not show in another.
		levelMoves =new List<JugadaRespuestasGeneral>();
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la cara!", new List<object>(){2},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el pelo!", new List<object>(){3},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el codo!", new List<object>(){8},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el hombro!", new List<object>(){10},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el cuello!", new List<object>(){14},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el brazo!", new List<object>(){15},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el codo!", new List<object>(){5},
				new List<int>(){0}, new List<int>(), 1, new List<int>(), 0,-1)
		);
		// Entries from here copy LevelMoves2, with the same ids and sixth arguments.
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el corazon!", new List<object>(){25},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el cerebro!", new List<object>(){26},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la piel!", new List<object>(){27},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el estomago!", new List<object>(){28},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca los dientes!", new List<object>(){29},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la lengua!", new List<object>(){29},
				new List<int>(){0}, new List<int>(), 2, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la uña!", new List<object>(){21},
				new List<int>(){0}, new List<int>(), 3, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la muñeca!", new List<object>(){6},
				new List<int>(){0}, new List<int>(), 3, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Dedo de la mano!", new List<object>(){19},
				new List<int>(){0}, new List<int>(), 3, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la mano!", new List<object>(){4},
				new List<int>(){0}, new List<int>(), 3, new List<int>(), 0,-1)
		);
		// Entries from here copy LevelMoves3.
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la pierna!", new List<object>(){17},
				new List<int>(){0}, new List<int>(), 4, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el pie!", new List<object>(){18},
				new List<int>(){0}, new List<int>(), 4, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el dedo pie!", new List<object>(){20},
				new List<int>(){0}, new List<int>(), 4, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la rodilla!", new List<object>(){7}, new List<int>(){0},
				new List<int>(), 4, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca la cintura!", new List<object>(){16}, new List<int>(){0},
				new List<int>(), 4, new List<int>(), 0,-1)
		);
		levelMoves.Add(
			new JugadaRespuestasGeneral(0, "Toca el Culo!", new List<object>(){22}, new List<int>(){0},
				new List<int>(), 4, new List<int>(), 0,-1)
		);
		LevelMoves4 = levelMoves;

	}


	/// <summary>
	/// Creates the instance on the first call and returns that same one afterwards, until
	/// ResetJugadasLevel replaces it.
	/// </summary>
	public static JugadasLevelScience1a getInstance(){
		if(instance == null){
			instance = new JugadasLevelScience1a();
		}
		return instance;
	}
	/// <summary>
	/// Only the static instance is replaced, not this object's lists, so the object it is called on
	/// keeps its current data and only later getInstance calls see the fresh lists; it needs an
	/// existing instance to be called on, such as getInstance().ResetJugadasLevel().
	/// </summary>
	public void ResetJugadasLevel(){
		instance = new JugadasLevelScience1a();
	}
}
