using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class ExportApps : MonoBehaviour
	{

		[Header ("EXPORTAR APPS FREEMIUM")]
	
		public  GamesManager.Cursos curso;
		public GamesManager.Asignaturas asignatura;


	}
