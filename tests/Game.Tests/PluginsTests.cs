using Boomlagoon.JSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PluginsTests
	{
		[Fact]
		public void TweensReachTheirEndAfterTheirTimeAndCallOnComplete()
		{
			Engine.Reset();
			GameObject box = new GameObject("box");
			bool done = false;
			LeanTween.move(box, new Vector3(3, 4, 0), 1f).setDelay(0.5f).setEase(LeanTweenType.easeOutBack).setOnComplete(() => done = true);
			iTween.ScaleTo(box, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.easeOutSine));
			Engine.Run(1.2f);
			Assert.False(done);
			Assert.True(LeanTween.isTweening(box));
			Engine.Run(0.5f);
			Assert.True(done);
			Assert.True((box.transform.position - new Vector3(3, 4, 0)).magnitude < 1e-4f);
			Assert.True(box.transform.localScale.magnitude < 1e-4f);
			Assert.False(LeanTween.isTweening(box));
		}

		[Fact]
		public void LevelDataRoundTripsThroughTheGamesParser()
		{
			string level = "[{\"idJuegoJugada\":7,\"nivel\":1,\"textoPregunta\":\"¿Cuántos patos?\","
				+ "\"TextoRespuestas\":[\"dos\",3],\"arrayRespuestas\":[1,0],\"tipo\":2,\"preguntaAudio\":5},{\"nivel\":2}]";
			JSONArray again = JSONArray.Parse(JSONArray.Parse(level).ToString());
			Assert.Equal(JSONArray.Parse(level).ToString(), again.ToString());
			var moves = JsonParserCustom.getInstance().ParserMovesGame(again, new[] { 1 });
			JugadaRespuestasGeneral move = Assert.Single(moves);
			Assert.Equal(7, move.id);
			Assert.Equal("¿Cuántos patos?", move.pregunta);
			Assert.Equal(new object[] { "dos", 3 }, move.respuestas);
			Assert.Equal(new[] { 1, 0 }, move.indicerespuestacorrecta);
			Assert.Equal(2, move.tipo);
		}
	}
}
