/*
 * Drives the first scene through the PlayTest helpers (Load, Run, RunUntil, Tap) and checks the
 * result against Server, PlayerPrefs and the active scene. The helper BootSavedSession writes a
 * session into the saved game before the scene loads, and BootWithNewerSpanish builds on it by
 * raising the server's first language version and adding a Spanish-speaking profile. Tests that
 * change static settings (system language, language version, resources path) put them back in
 * finally blocks, so later tests start from the usual values.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>The first scene: the robot's greeting, the boot, and the way on by the saved session.</summary>
	public class BootTests : PlayTest
	{
		[Fact]
		public void TheRobotGreetsAndItsBubbleCloses()
		{
			Load("SceneLoad");
			// The greeting is read at 1.5 s; the further 2 s let the bubble shrink, and its scale
			// is checked against 1e-3 rather than exact zero.
			Run(1.5f);
			Assert.Equal("¡HOLA!", Named("questiontext").GetComponent<TextMesh>().text);
			Run(2f);
			Assert.True(Named("GESpeak").transform.localScale.magnitude < 1e-3f);
		}

		[Fact]
		public void TheAppBootsAndTheCoverLeadsToLoginWithoutASession()
		{
			Load("SceneLoad");
			RunUntil(() => GameObject.Find("CanvasPortada") != null);
			Assert.Equal("1º Primaria", LTController.getInstance().getText("1primaria"));
			Assert.Contains(Server.Requests, r => r.Path == "/ws/analytics-general");
			Assert.Equal("1", PlayerPrefs.GetString("appVersion"));
			Tap("ButtonPortada");
			Run(1f);
			Assert.Equal("SceneLogin", SceneManager.GetActiveScene().name);
		}

		/// <summary>The app starts with a saved session, and its cover is tapped; it goes on to the scene given.</summary>
		static void BootSavedSession(string user, string password, string next)
		{
			// The session is saved before the scene loads, so the boot finds it when the cover is
			// tapped.
			PlayerController.getInstance().dataSystem.usernameSession = user;
			PlayerController.getInstance().dataSystem.passwordSession = password;
			PlayerController.getInstance().SaveGame();
			Load("SceneLoad");
			RunUntil(() => GameObject.Find("CanvasPortada") != null);
			Tap("ButtonPortada");
			RunUntil(() => SceneManager.GetActiveScene().name == next);
		}

		[Fact]
		public void ASavedSessionLogsInAndTheUserInfoIsParsed()
		{
			Server.AddAccount("ana@test", "secret");
			Server.AddProfile("ana@test", "luna", "moon", "Luna", 2);
			BootSavedSession("luna", "moon", "SceneMain");
			Assert.Equal("luna", PlayerController.getInstance().dataSystem._enanoActual.Username);
			Assert.Equal(2, PlayerController.getInstance().dataSystem._enanoActual.Course);
			Assert.Equal("SceneMain", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void ADeviceInPortugueseShowsThePortugueseTexts()
		{
			Application.systemLanguage = SystemLanguage.Portuguese;
			try
			{
				Load("SceneLoad");
				RunUntil(() => GameObject.Find("CanvasPortada") != null);
				Assert.Equal("pt_BR", SystemConfig.getInstance().actualLanguage.iso);
				Assert.Equal("1º ano", LTController.getInstance().getText("1primaria"));
			}
			finally { Application.systemLanguage = SystemLanguage.Spanish; }
		}

		/// <summary>A saved session of a child who speaks Spanish, while the server offers a newer Spanish translation (its file, or none).</summary>
		static void BootWithNewerSpanish(string translation)
		{
			// Version 2 is above the 1 that the finally blocks restore, so the boot sees a newer
			// translation for this language.
			Server.Languages[0].Version = 2;
			if (translation != null) Server.Translations["es_ES"] = translation;
			Server.AddAccount("tr@test", "secret");
			Server.AddProfile("tr@test", "tere", "moon", "Tere", 2).Language = "es_ES";
			BootSavedSession("tere", "moon", "SceneMain");
		}

		[Fact]
		public void ANewerTranslationIsDownloadedAtTheSavedSessionsLogin()
		{
			try
			{
				// This is the bundled Spanish file with one text changed, so the 1primaria text
				// shows whether the downloaded copy is in use.
				BootWithNewerSpanish(Resources.Load<TextAsset>("Languages/language_es_ES").text.Replace("1º Primaria", "Primero"));
				// RunUntil comes first because the new text may arrive after SceneMain is already
				// active.
				RunUntil(() => LTController.getInstance().getText("1primaria") == "Primero");
				Assert.Equal("Primero", LTController.getInstance().getText("1primaria"));
				Assert.Equal(2, PlayerPrefs.GetInt("versionTranslationGamees_ES"));
			}
			finally { Server.Languages[0].Version = 1; }
		}

		[Fact]
		public void ATranslationThatFailsToDownloadIsLeftToBeTriedAgain()
		{
			string resources = Server.ResourcesPath;
			// The test never fills this temp folder, so the translation file is not found there.
			Server.ResourcesPath = Path.Combine(Path.GetTempPath(), "game-tests", "no-files");
			try
			{
				BootWithNewerSpanish(null);
				Run(1f);
				Assert.Contains(Server.Requests, r => r.Path == "/uploads/translation/language_es_ES.xml");
				// After the failed download the stored version stays at 1, so the update is tried
				// again on a later boot, and the saved file keeps the old text.
				Assert.Equal(1, PlayerPrefs.GetInt("versionTranslationGamees_ES"));
				Assert.Contains("1º Primaria", File.ReadAllText(Path.Combine(Application.persistentDataPath, "language_es_ES.xml")));
			}
			finally { Server.ResourcesPath = resources; Server.Languages[0].Version = 1; }
		}

		[Fact]
		public void AWrongPasswordGoesBackToLogin()
		{
			Server.AddAccount("bea@test", "secret");
			Server.AddProfile("bea@test", "sol", "sun");
			// SceneLogin is awaited instead of SceneMain because the account was made with a
			// different password.
			BootSavedSession("sol", "wrong", "SceneLogin");
			Assert.False(PlayerController.getInstance().dataSystem._login);
			Assert.Equal("SceneLogin", SceneManager.GetActiveScene().name);
		}
	}
}
