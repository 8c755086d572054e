/*
 * Checks the windows opened beside the game, which are found in Application.OpenForms, and the
 * trial check, the option switches, Back to menu and Exit. Shown reads the text of a form's first
 * control, which in AboutForm and ScoresForm is its only one, the docked label.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ExplodeIt.Tests
{
	public class ScreenTests : GameTest
	{
		static string Shown(Form f)
		{
			return f.Controls[0].Text;
		}

		[Fact]
		public void TheTrialStartsWithThirtyDaysAndTheDemoNoticeShowsOnceARun()
		{
			// Two level ticks still open only one AboutForm, so the demo notice appears once per
			// run. The emptied key means GetDaysLeft stores the first run now, and 30 - 0 days =
			// 30.
			LevelTick();
			LevelTick();

			Assert.Single(Application.OpenForms.OfType<AboutForm>());
			Assert.Contains("Days left of the trial: 30", Shown(OpenForm<AboutForm>()));
			Assert.Equal(30, form.GetExpirationManager().GetDaysLeft());
			// FirstRun is kept as a string of DateTime ticks, written within the last minute.
			long firstRun = long.Parse((string)Registry.LocalMachine.OpenSubKey(KeyName).GetValue("FirstRun"));
			Assert.InRange(DateTime.Now.Ticks - firstRun, 0, TimeSpan.TicksPerMinute);
		}

		[Fact]
		public void AnEndedTrialTellsThePlayerAndClosesTheGame()
		{
			// A first run 31 days ago gives 30 - 31 = -1. That is at most 0, so the level tick
			// shows the ended-trial message, and after OK, ExitGame disposes the form.
			Registry.LocalMachine.CreateSubKey(KeyName).SetValue("FirstRun", DateTime.Now.AddDays(-31).Ticks.ToString());
			Assert.Equal(-1, form.GetExpirationManager().GetDaysLeft());

			AnswerDialog(DialogResult.OK);
			LevelTick();
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void AboutShowsTheGameAndTheDemo()
		{
			Click("menuAbout");
			Assert.Equal("About", OpenForm<AboutForm>().Text);
			Assert.Contains("Explode IT!", Shown(OpenForm<AboutForm>()));
			Assert.Contains("demo", Shown(OpenForm<AboutForm>()));
		}

		[Fact]
		public void BestScoresShowsTheKeptRecordOrThatThereIsNone()
		{
			form.btnScores_Click(null, null);
			// With the key deleted, reading the record throws, and ScoresForm keeps its "No record
			// yet." label.
			Assert.Contains("No record", Shown(OpenForm<ScoresForm>()));

			form.StartGame();
			Set(form, "mScore", 12);
			Set(form, "levelTime", 0.5);
			LevelTick();
			form.btnScores_Click(null, null);
			// The first ScoresForm is still open, so every open one is searched for the new
			// record.
			Assert.Contains("Level 1, Scores: 12", Application.OpenForms.OfType<ScoresForm>().Select(Shown));
		}

		[Fact]
		public void HowToPlayTellsTheRules()
		{
			form.btnHowPlay_Click(null, null);
			Assert.Equal("How to play", OpenForm<HowToPlay>().Text);
			Assert.Contains("magnet", Shown(OpenForm<HowToPlay>()));
		}

		/// <summary>
		/// Each option switch disables on the first click and relabels itself "Enable ...". A
		/// second click re-enables it.
		/// </summary>
		void AssertSwitch(string menuItem, Func<bool> enabled, string what)
		{
			Click(menuItem);
			Assert.False(enabled());
			Assert.Equal("Enable " + what, Get<MenuItem>(form, menuItem).Text);
			Click(menuItem);
			Assert.True(enabled());
			Assert.Equal("Disable " + what, Get<MenuItem>(form, menuItem).Text);
		}

		[Fact]
		public void OptionsSwitchShakingAndSound()
		{
			AssertSwitch("menuDisableShaking", form.IsShakingEnabled, "board shaking");
			AssertSwitch("menuDisableSound", form.IsSoundEnabled, "sound");
		}

		[Fact]
		public void BackToMenuShowsTheMenuAndItsButtons()
		{
			form.StartGame();
			// During a game every control is hidden; Back to menu shows them all again.
			Assert.All(form.Controls.Cast<Control>(), c => Assert.False(c.Visible));
			Click("menuBackToMenu");
			Assert.Equal("Menu", Get<object>(form, "gameState").ToString());
			Assert.All(form.Controls.Cast<Control>(), c => Assert.True(c.Visible));
		}

		[Fact]
		public void ExitClosesTheGame()
		{
			Click("menuExit");
			Assert.True(form.IsDisposed);
		}
	}
}
