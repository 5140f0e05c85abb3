using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The maths games of courses 5 and 6 and the science games: each played at level 1, answered once right and once wrong.</summary>
	public class Games13Tests : PlayTest
	{
		[Fact]
		public void Matematicas5TheShipCatchesTheSumOnceRightAndOnceWrong()
		{
			var level = (LevelControllerMatematicas5)Play("Matematicas5");
			var ship = Named("GEShipCollider");
			AnswerControllerMatematicas5 Answer(int index) { return Object.FindObjectsOfType<AnswerControllerMatematicas5>().First(a => a.answerindex == index); }
			Answer(1).transform.position = ship.transform.position;
			Run(0.1f);
			Assert.Equal(1, level.totalRights);
			Assert.Equal(1, level.exerciseNow);
			Run(3.5f);
			Answer(0).transform.position = ship.transform.position;
			Run(0.1f);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, level.exerciseNow);
			Assert.True(level.score >= 2);
			// A number that falls to the ground goes back up to wait for its next drop.
			Run(3f);
			var drop = Answer(0);
			drop.GetComponent<Rigidbody2D>().isKinematic = false;
			drop.transform.position = Named("GEBottomEarth").transform.position;
			Run(0.1f);
			Assert.True(drop.GetComponent<Rigidbody2D>().isKinematic);
			Assert.False(drop.downEarth);
			Assert.Equal(18.80517f, drop.transform.position.y, 3);
		}

		/// <summary>A finger on the object's screen point, in that phase, for a frame.</summary>
		static void Touch13(GameObject g, TouchPhase phase)
		{
			Input.SetTouches(new Touch { fingerId = 0, phase = phase, position = Camera.main.WorldToScreenPoint(g.transform.position) });
			Run(1 / 30f);
		}

		[Fact]
		public void Matematicas5bTheShipShootsTheRightNumberThenAWrongOne()
		{
			var level = (LevelControllerMatematicas5b)Play("Matematicas5b");
			Run(2.5f);
			void Shoot(bool right)
			{
				var enemy = Object.FindObjectsOfType<EnemyControllerMatematicas5b>().First(e => (e.answerindex == 0) == right);
				Touch13(Named("ShootButton"), TouchPhase.Began);
				Touch13(Named("ShootButton"), TouchPhase.Ended);
				// The hit is taken on a clear spot, away from the other enemies.
				Vector3 clear = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.85f, 10));
				enemy.transform.position = Named("GEShipBulletMatematicas5b(Clone)").transform.position = clear;
				Run(1 / 30f);
			}
			Shoot(true);
			Assert.Equal(1, level.totalRights);
			Assert.Contains("<color=lime>", level.menuGames.menuGamesPanelGame.GetTextQuestion());
			Assert.Empty(Object.FindObjectsOfType<EnemyControllerMatematicas5b>());
			Run(5f);
			Shoot(false);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, level.exerciseNow);
			Assert.True(level.score >= 2);
		}

		[Fact]
		public void Matematicas5cTheChildTapsTheCreatureWithTheAskedMeasureThenAnother()
		{
			var level = (LevelControllerMatematicas5c)Play("Matematicas5c");
			// The asked measure ends the question ("Toca el peso: 2 kg"); the tap counts while its holder is out.
			void TapOut(bool right)
			{
				string asked = level.menuGames.menuGamesPanelGame.GetTextQuestion().Split(':').Last().Trim();
				for (int i = 0; i < 90; i++, Run(1 / 30f))
				{
					var out_ = Object.FindObjectsOfType<TopitoControllerMatematicas5c>().FirstOrDefault(t => !t.isReady() && t.sprite.transform.localScale.x > 0.5f
						&& (t.text.text.Replace("\n", "").Replace(" ", "") == asked.Replace(" ", "")) == right);
					if (out_ != null) { Touch13(out_.gameObject, TouchPhase.Began); Touch13(out_.gameObject, TouchPhase.Ended); return; }
				}
				Assert.Fail("no creature came out with the answer");
			}
			TapOut(true);
			Assert.Equal(1, level.totalRights);
			Run(3.5f);
			TapOut(false);
			Assert.Equal(1, level.totalFails);
			Assert.Equal(2, level.exerciseNow);
			Assert.Equal(2, Object.FindObjectOfType<HeartsController>().actualLives);
		}
	}
}
