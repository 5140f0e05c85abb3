/*
 * Holds one shared board layout in a lazily created single instance. Its Map field is a list of
 * vertical columns; each InfoMapsCoordinatesXIngles5 keeps, in CoordinatesX, the column's
 * CellIngles5 entries in the order added. LoadMap1 and LoadMap2 each fill Map with a fixed grid,
 * giving every cell an Answerindex, a Cross flag and a running IndexGameObjectPosition. Callers
 * take the instance from getInstance, call one Load method, then read Map; ResetJugadasLevel swaps
 * the stored instance for a new empty one.
 */
using System.Collections.Generic;

public class MapsIngles5
{

  	 //Jugada por lvl
	 static MapsIngles5 instance;
	 /// <summary>
	 /// Starts as an empty list, so reading Map before any Load call gives zero columns rather than
	 /// null.
	 /// </summary>
	 public List<InfoMapsCoordinatesXIngles5> Map = new List<InfoMapsCoordinatesXIngles5>();
	 

	 //Obtiene la instancia unica de la clase
	 public static MapsIngles5 getInstance()
	 {
		 // Creates the instance on the first call only; every later call returns that same object
		 // until ResetJugadasLevel replaces it.
		 if (instance == null)
			instance = new MapsIngles5();

		return instance;
	 }

	 public void ResetJugadasLevel()
	 {
		// Replaces only the static field. Any reference taken earlier from getInstance still
		// points to the previous object and its loaded Map, and the next getInstance call returns
		// the new object with an empty Map.
		instance = new MapsIngles5();
	 }

	 /// <summary>
	 /// Builds 6 columns of 7 cells, 42 in all. IndexGameObjectPosition runs from 0 to 41 without
	 /// gaps, so a cell's position is 7 × column + row, counting both from 0. 21 cells carry
	 /// Answerindex 1 to 21, rising with position; every other cell has -1.
	 /// </summary>
	 public void LoadMap1()
	 {
		// Assigns a new list instead of clearing the old one, so a previous Map list held
		// elsewhere is left as it was, and calling LoadMap1 twice does not double the columns.
		Map = new List<InfoMapsCoordinatesXIngles5>();

		// PRIMERA FILA VERTICAL
		List<CellIngles5> movsByDificult = new List<CellIngles5>();
		CellIngles5 cell = new CellIngles5();
		// Answers in this map start at 1; no cell here has Answerindex 0.
		cell.Answerindex = 1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 0;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		// -1 marks a cell with no answer; in this first column it appears only at position 1.
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 1;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 2;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 2;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 3;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 3;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 4;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 4;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 5;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 5;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 6;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 6;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		InfoMapsCoordinatesXIngles5 movByDificult = new InfoMapsCoordinatesXIngles5();
		// The wrapper keeps the list reference. The local variable is pointed at a fresh list
		// before the next column is built, so the columns never share a list.
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);




		//SEGUNDA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Second column, positions 7 to 13 (7 = 7 × 1 + 0). Only row 0 holds an answer, 7; the
		// cross cells alternate with plain ones down the column.
		cell = new CellIngles5();
		cell.Answerindex = 7;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 7;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		// Cross is set at positions 8, 10 and 12 in this column. Across both maps, every cell with
		// Cross true also has Answerindex -1.
		cell.Cross = true;
		cell.IndexGameObjectPosition = 8;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 9;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 10;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 11;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 12;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 13;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);



		//TERCERA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Third column, positions 14 to 20. Answers 8, 9, 10 and 11 sit on rows 0, 2, 4 and 6 with
		// -1 between them, and no cell is crossed.
		cell = new CellIngles5();
		cell.Answerindex = 8;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 14;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 15;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 9;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 16;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 17;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 10;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 18;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 19;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 11;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 20;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);


		//CUARTA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Fourth column, positions 21 to 27. Position 22 is the only cross; answers 12, 13 and 14
		// fill rows 2 to 4, and 15 sits on row 6.
		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 21;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 22;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 12;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 23;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 13;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 24;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 14;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 25;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 26;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 15;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 27;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);


		//QUINTA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Fifth column, positions 28 to 34. Only row 0 has an answer, 16; crosses sit at 29 and
		// 33.
		cell = new CellIngles5();
		cell.Answerindex = 16;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 28;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 29;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 30;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 31;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 32;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 33;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 34;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);

		//SEXTA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Sixth and last column, positions 35 to 41. Answers 17 to 21 sit on rows 0, 2, 3, 4 and
		// 6; position 41 = 7 × 5 + 6 is the final cell.
		cell = new CellIngles5();
		cell.Answerindex = 17;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 35;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 36;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 18;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 37;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 19;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 38;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 20;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 39;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 40;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 21;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 41;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);
	 }
 




	 /// <summary>
	 /// Builds 7 columns of 9 cells, 63 in all, with positions 0 to 62, so position = 9 × column +
	 /// row. For example, column 3, row 3 gives 27 + 3 = 30, the crossed cell in the fourth column.
	 /// Answer values run from 0 to 25 over 27 answer cells.
	 /// </summary>
	 public void LoadMap2()
	 {
		// Replaces Map outright, so whatever LoadMap1 built is dropped from this instance.
		Map = new List<InfoMapsCoordinatesXIngles5>();

		// PRIMERA FILA VERTICAL
		List<CellIngles5> movsByDificult = new List<CellIngles5>();
		CellIngles5 cell = new CellIngles5();
		// Unlike LoadMap1, answers here start at 0.
		cell.Answerindex = 0;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 0;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 1;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 2;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 2;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 3;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 3;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 4;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 4;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 5;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		// Answerindex 0 is used again at position 6, so two cells of this column carry 0. The
		// column's answers read 0, 1, 2, 3, 4, 0, 5, 6, with -1 only at position 4.
		cell.Answerindex = 0;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 6;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 5;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 7;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 6;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 8;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		InfoMapsCoordinatesXIngles5 movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);




		//SEGUNDA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Second column, positions 9 to 17. Answers 7 and 8 sit on rows 0 and 6 (8 is at position
		// 15 = 9 + 6). Crosses are at 10, 13, 14 and 16, so 13 and 14 are adjacent here.
		cell = new CellIngles5();
		cell.Answerindex = 7;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 9;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 10;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 11;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 12;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 13;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 14;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 8;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 15;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 16;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 17;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);



		//TERCERA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Third column, positions 18 to 26. Position 19 is the only cross; answers 9 to 11 fill
		// rows 2 to 4, 12 sits on row 6 and 13 on row 8.
		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 18;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 19;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 9;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 20;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 10;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 21;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 11;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 22;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 23;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 12;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 24;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 25;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 13;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 26;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);


		//CUARTA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Fourth column, positions 27 to 35. Answers 14 and 15 sit on rows 0 and 2; crosses at 30,
		// 32 and 34 alternate with plain -1 cells.
		cell = new CellIngles5();
		cell.Answerindex = 14;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 27;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 28;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 15;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 29;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 30;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 31;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 32;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 33;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 34;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 35;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);


		//QUINTA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Fifth column, positions 36 to 44. Answers 16 to 20 occupy every even row, 0 to 8, and no
		// cell is crossed.
		cell = new CellIngles5();
		cell.Answerindex = 16;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 36;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 37;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 17;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 38;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 39;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 18;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 40;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 41;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 19;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 42;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 43;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 20;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 44;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);



		//SEXTA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Sixth column, positions 45 to 53. Crosses at 46 and 48 come first; answers 21, 22 and 23
		// sit on rows 4, 6 and 8.
		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 45;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 46;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 47;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 48;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 21;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 49;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 50;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 22;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 51;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 52;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 23;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 53;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);

		//SEPTIMA FILA VERTICAL
		movsByDificult = new List<CellIngles5>();
		// Seventh and last column, positions 54 to 62. Answers 24 and 25 sit on rows 0 and 2;
		// crosses at 57, 59 and 61 alternate with plain cells, and 62 = 9 × 6 + 8 is the final
		// cell.
		cell = new CellIngles5();
		cell.Answerindex = 24;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 54;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 55;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = 25;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 56;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 57;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 58;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 59;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 60;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = true;
		cell.IndexGameObjectPosition = 61;
		movsByDificult.Add(cell);

		cell = new CellIngles5();
		cell.Answerindex = -1;
		cell.Cross = false;
		cell.IndexGameObjectPosition = 62;
		movsByDificult.Add(cell);

		//HEMOS CREADO TODA LA JUGADA
		movByDificult = new InfoMapsCoordinatesXIngles5();
		// Once this column is added, Map holds all 7 columns, and the map is complete for readers
		// of getInstance().Map.
		movByDificult.CoordinatesX = movsByDificult;
		//AÑADIMOS JUGADA A JUGADAS
		Map.Add(movByDificult);
	 }
}
