using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The maths games of courses 1 to 4: each played at level 1 with its data file, one answer right and one wrong.</summary>
	public class Games12Tests : PlayTest
	{
		// A finger on the screen at that world point for a frame, then lifted.
		static void Touch(Vector3 world)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(world);
			Input.SetTouches(new Touch { phase = TouchPhase.Began, position = p });
			Engine.Step();
			Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = p });
			Engine.Step();
		}

		// Runs frames until the condition holds (at most the seconds given).
		static void RunUntil(System.Func<bool> done, float seconds = 10)
		{
			for (float t = 0; t < seconds && !done(); t += 0.1f) Run(0.1f);
		}

		// The answer of a question "a + b =" or "a - b =".
		static int Solve(string q)
		{
			string[] p = q.Split(' ');
			return p[1] == "+" ? int.Parse(p[0]) + int.Parse(p[2]) : int.Parse(p[0]) - int.Parse(p[2]);
		}

		[Fact]
		public void Matematicas1cTheTrolleyCatchesTheLabels()
		{
			var lc = (LevelControllerMatematicas1c)Play("Matematicas1c");
			var trolley = Named("Trolley").transform;
			for (int k = 0; k < 2; k++)
			{
				Run(1f);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var label = Object.FindObjectsOfType<TextMesh>().First(t => (t.text == right) == (k == 0)).transform.parent;
				trolley.position = new Vector3(label.position.x, trolley.position.y);
				Run(7f);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.exerciseNow);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
			Assert.True(lc.score >= 2);
		}

		[Fact]
		public void Matematicas2TheControllerFiresAtTheRobotInFrontOfAnOpenDoor()
		{
			var lc = (LevelAnswersControllerMatematicas2)Play("Matematicas2");
			Run(3f);
			var robots = Object.FindObjectsOfType<NuevoRobotMatematicas2>().ToList();
			for (int k = 0; k < 2; k++)
			{
				RunUntil(() => !lc.blockButton);
				// The data file gives the first answer as the right one.
				var robot = robots.First(r => (r.answerindex == 0) == (k == 0));
				RunUntil(() => !robot.GEDoor.GetComponent<StatusDoor>().ClosedDoor);
				var mando = Named("Mando(Clone)");
				LeanTween.cancel(mando);
				mando.transform.position = new Vector3(robot.transform.position.x, mando.transform.position.y);
				Run(0.1f);
				Touch(Named("TouchZone").transform.position);
				Assert.True(lc.blockButton);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, lc.GetComponentInChildren<HeartsController>().actualLives);
			Assert.True(lc.score >= 2);
		}

		[Fact]
		public void Matematicas2bTheSnakeEatsTheBubbleItIsSteeredTo()
		{
			var lc = (LevelControllerMatematicas2b)Play("Matematicas2b");
			for (int k = 0; k < 2; k++)
			{
				RunUntil(() => Object.FindObjectsOfType<SateliteControllerMatematicas2b>().Length == 3 && lc.GEHeadSnake != null);
				string right = Solve(lc.menuGames.menuGamesPanelGame.GetTextQuestion()).ToString();
				var bubble = Object.FindObjectsOfType<SateliteControllerMatematicas2b>().First(b => (b.GetComponentInChildren<TextMesh>().text == right) == (k == 0));
				Input.SetMouse(0, true, Camera.main.WorldToScreenPoint(bubble.transform.position));
				RunUntil(() => lc.exerciseNow > k, 30);
				Input.SetMouse(0, false, Input.mousePosition);
			}
			Assert.Equal(1, lc.totalRights);
			Assert.Equal(1, lc.totalFails);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}
	}
}
