using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The Spanish games of courses 4 to 6: each played at level 1, answered right and wrong through its own input.</summary>
	public class Games11Tests : PlayTest
	{
		static JugadaRespuestasGeneral JugadaOf(LevelController l)
		{
			var list = (System.Collections.Generic.List<JugadaRespuestasGeneral>)l.GetType().GetField("actualJugadaRespuestas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(l);
			return list[l.move];
		}
		static int Correct(LevelController l) { return JugadaOf(l).indicerespuestacorrecta[0]; }
		static HeartsController Hearts { get { return Object.FindObjectOfType<HeartsController>(); } }

		[Fact]
		public void Lengua4cTheShotBottleWithTheMissingLetterScores()
		{
			var level = (LevelControllerLengua4c)Play("Lengua4c");
			Run(1.5f);
			var bottles = Object.FindObjectsOfType<BottleControllerLengua4c>();
			Assert.Equal(JugadaOf(level).respuestas.Count, bottles.Length);
			Host.Touch(bottles.First(b => b.answerIndex == Correct(level)).gameObject);
			Run(0.5f);
			Assert.Equal(1, level.totalRights);
			Assert.True(level.score > 0);
			Run(4f);
			bottles = Object.FindObjectsOfType<BottleControllerLengua4c>();
			Host.Touch(bottles.First(b => b.answerIndex != Correct(level)).gameObject);
			Run(0.5f);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, Hearts.actualLives);
		}
	}
}
