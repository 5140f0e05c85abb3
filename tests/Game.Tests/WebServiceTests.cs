using System.Collections;
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	/// <summary>WebServiceController's requests reach the server stand-in and come back parsed to the caller.</summary>
	public class WebServiceTests : PlayTest
	{
		class Answers : WebServiceInterface
		{
			public Dictionary<int, object> objects = new Dictionary<int, object>();
			public Dictionary<int, int> codes = new Dictionary<int, int>();
			public void Request(object myobject, int operation, int HTTP_StatusCode) { objects[operation] = myobject; codes[operation] = HTTP_StatusCode; }
		}

		[Fact]
		public void EachGroupOfRequestsReachesItsCallbackWithParsedData()
		{
			Server.AddAccount("web@test", "pw");
			Server.AddProfile("web@test", "pico", "pw", "Pico", 3).Games["Ingles2b"] = new global::Server.GameStars { Level = 2, Stars = { 3 } };
			Server.AddProfile("web@test", "amiga", "pw", "Amiga", 3);
			Load("SceneLoad");
			var answers = new Answers();
			WebServiceController web = WebServiceController.getInstance();
			web.LoginEnano("pico", "pw", answers);
			Run(0.5f);
			web.GetUserInfo(answers);
			RunUntil(() => PlayerController.getInstance().dataSystem._enanoActual.Username != null);
			Assert.Equal(200, answers.codes[WebServiceController.SIOperation_LoginEnano]);
			Assert.Equal("pico", PlayerController.getInstance().dataSystem._enanoActual.Username);

			web.GetListStar(answers);
			GamesManager.getInstance().CourseSelect = 3;
			web.GetRanking(answers);
			web.GetLogrosEnano(answers);
			web.GetListFriends(answers);
			web.GetCurrentBattles(answers);
			web.GetListMessages(PlayerController.getInstance().dataSystem._enanoActual.Id, answers);
			PlayerController.getInstance().dataSystem._enanoActual._metrics.Add(new Partida { Atributos = new List<Atributo>() });
			web.SendMetrics(answers);
			RunUntil(() => answers.codes.Count == 7 && GamesManager.getInstance().GetInfoGame("Ingles2b").Configgamelevel == 2);
			foreach (int op in new[] { WebServiceController.SIOperation_GetRanking,
				WebServiceController.SIOperation_GetLogros, WebServiceController.SIOperation_GetListFriends,
				WebServiceController.SIOperation_GetCurrentBattles, WebServiceController.SIOperation_GetListMessages })
				Assert.Equal(200, answers.codes[op]);
			Assert.True(((ICollection)answers.objects[WebServiceController.SIOperation_GetRanking]).Count >= 2);
			Assert.Single(Server.Metrics);
			Assert.Empty(PlayerController.getInstance().dataSystem._enanoActual._metrics);
			// the stars and the sent metrics come back into the player's data, with no callback
			Assert.Equal(2, GamesManager.getInstance().GetInfoGame("Ingles2b").Configgamelevel);
		}
	}
}
