using UnityEngine;
using UnityEditor;

public class ExportApps : MonoBehaviour
	{

		[Header ("EXPORTAR APPS FREEMIUM")]
	
		public  GamesManager.Cursos curso;
		public GamesManager.Asignaturas asignatura;


	}
