/*
 * Drives ExplodeForm through its start paths, timer handlers, taps and menu items, and checks the
 * board, score, level timer and stored record. It reaches private state through the reflection
 * helpers of GameTest, which gives each test a fresh form and an emptied registry key. Place sets
 * tiles directly instead of waiting for random spawns, so groups, magnets and full boards can be
 * built exactly.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ExplodeIt.Tests
{
	public class GameTests : GameTest
	{
		[Fact]
		public void StartsOnTheMenu()
		{
			Assert.Equal("Explode IT!", form.Text);
			Assert.Equal("Menu", Get<object>(form, "gameState").ToString());
			// On the menu only the three menu buttons are visible; the game controls stay hidden.
			Assert.Equal(new[] { "Start!", "Best scores", "How to play" }, form.Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Text));
			Assert.Equal(new[] { "New", "Options" }, form.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
		}

		/// <summary>
		/// The state a fresh game must have: level 1, score 0, a level time of 200, and an empty
		/// board in both the cell list and boardData.
		/// </summary>
		void AssertNewGame()
		{
			Assert.Equal("Game", Get<object>(form, "gameState").ToString());
			Assert.Equal(1, form.GetLevel());
			Assert.Equal(0, form.GetScore());
			Assert.Equal(200.0, Get<double>(form, "levelTime"));
			Assert.Empty(Cells);
			Assert.All(BoardData.Cast<int>(), v => Assert.Equal(0, v));
		}

		/// <summary>
		/// Moves the game away from a fresh one, so that a later restart is visible in every value
		/// AssertNewGame checks.
		/// </summary>
		void Dirty()
		{
			Place(3, 3, 2);
			Set(form, "mLevel", 3);
			Set(form, "mScore", 70);
			Set(form, "levelTime", 10.0);
		}

		[Fact]
		public void StartsAGameFromStartNewAndATapAfterGameOver()
		{
			form.btnStartGame_Click(null, null);
			AssertNewGame();

			Dirty();
			// The answer is scheduled before the click because the click blocks inside the
			// confirmation box until it closes. No keeps level 3; Yes restarts.
			AnswerDialog(DialogResult.No);
			Click("menuItem1");
			Assert.Equal(3, form.GetLevel());
			AnswerDialog(DialogResult.Yes);
			Click("menuItem1");
			AssertNewGame();

			Dirty();
			// While the game is running, a tap on empty space changes nothing. Once mEndGame is
			// set, the same tap starts a new game.
			Tap(5, 5);
			Assert.Equal(3, form.GetLevel());
			Set(form, "mEndGame", true);
			Tap(5, 5);
			AssertNewGame();

			Place(3, 3, 2);
			Board.Reset();
			Assert.Empty(Cells);
		}

		[Fact]
		public void TilesAppearGrowInAndStopOnAFullBoard()
		{
			form.StartGame();
			// One level tick adds one or two tiles of types 1 to 4, each also marked in boardData.
			// One frame tick then sets every new tile's frame to 2.
			LevelTick();
			Assert.InRange(Cells.Count, 1, 2);
			Assert.Equal(Cells.Count, BoardData.Cast<int>().Count(v => v != 0));
			Assert.All(Cells, c => Assert.InRange(c.type, 1, 4));
			FrameTick();
			Assert.All(Cells, c => Assert.Equal(2, c.frame));

			form.StartGame();
			// Filling all 7x7 = 49 inner cells leaves no free place, so the next level tick must
			// add nothing.
			for (int x = 0; x < 7; x++)
				for (int y = 0; y < 7; y++)
					Place(x, y, 1);
			LevelTick();
			Assert.Equal(49, Cells.Count);
		}

		[Theory]
		[InlineData(0, 3, new[] { 1, 2, 0, 0, 0, 0, 0 })]
		[InlineData(8, 3, new[] { 0, 0, 0, 0, 0, 1, 2 })]
		[InlineData(3, 0, new[] { 1, 2, 0, 0, 0, 0, 0 })]
		[InlineData(3, 8, new[] { 0, 0, 0, 0, 0, 1, 2 })]
		public void MagnetPullsItsRowOrColumnInOrder(int gx, int gy, int[] expected)
		{
			form.StartGame();
			// The grid's outer ring holds the magnets, and board cell i is grid cell i + 1. So a
			// tap at gx 0 or 8 pulls board row gy - 1; for example, gy 3 pulls row 2.
			bool row = gx == 0 || gx == 8;
			int line = row ? gy - 1 : gx - 1;
			if (row) { Place(2, line, 1); Place(5, line, 2); }
			else { Place(line, 2, 1); Place(line, 5, 2); }
			// This tile lies off the pulled line and must stay where it is.
			Place(4, 4, 3);
			TapGrid(gx, gy);

			Assert.Equal(expected, Enumerable.Range(0, 7).Select(i => row ? BoardData[i, line] : BoardData[line, i]));
			Assert.Equal(3, BoardData[4, 4]);
			Assert.All(Cells.Where(c => c.type < 3), c => Assert.Equal(expected[row ? c.bx : c.by], c.type));
			// A pull sets magnetizerCount to 10. The corner test expects at most 0 when nothing is
			// pulled.
			Assert.Equal(10, Get<int>(Board, "magnetizerCount"));

			// Twenty frames let the pulled tiles slide to their targets, which use the same left +
			// (b + 1) * cellSize formula as Place.
			for (int i = 0; i < 20; i++)
				FrameTick();
			Assert.All(Cells, c => Assert.Equal(Board.GetLeft() + (c.bx + 1) * Get<int>(Board, "cellSize"), c.x));
			Assert.All(Cells, c => Assert.Equal(Board.GetTop() + (c.by + 1) * Get<int>(Board, "cellSize"), c.y));
		}

		[Fact]
		public void CornersAndTheInnerBoardPullNothing()
		{
			form.StartGame();
			Place(3, 0, 1);
			Place(0, 3, 2);
			Place(6, 6, 3);
			int[,] before = (int[,])BoardData.Clone();
			// Corner magnets and a tap on the inner board should leave boardData unchanged.
			foreach (Point p in new[] { new Point(0, 0), new Point(8, 0), new Point(0, 8), new Point(8, 8), new Point(4, 4) })
				TapGrid(p.X, p.Y);
			Assert.Equal(before, BoardData);
			Assert.True(Get<int>(Board, "magnetizerCount") <= 0);
		}

		[Fact]
		public void AGroupOfFourExplodesOnceNothingSlides()
		{
			form.StartGame();
			Set(form, "mLevel", 2);
			Set(form, "levelTime", 100.0);
			// Four tiles of type 1 are joined in an L shape and should explode. The three tiles of
			// type 2 in a row are too few.
			Place(1, 1, 1); Place(2, 1, 1); Place(2, 2, 1); Place(2, 3, 1);
			Place(4, 4, 2); Place(5, 4, 2); Place(6, 4, 2);
			// Moving the first tile back 5 px with speed 5 keeps it sliding for a frame, so the
			// group must not explode on the first tick.
			Cells[0].x -= 5;
			Cells[0].x_speed = 5;

			FrameTick();
			Assert.Equal(7, Cells.Count);
			FrameTick();
			FrameTick();

			Assert.Equal(3, Cells.Count);
			Assert.All(Cells, c => Assert.Equal(2, c.type));
			Assert.Equal(3, BoardData.Cast<int>().Count(v => v != 0));
			// At level 2, clearing the four tiles gives 8 points, raises the level time from 100
			// to 140, and shows a "+8" text.
			Assert.Equal(8, form.GetScore());
			Assert.Equal(140.0, Get<double>(form, "levelTime"));
			Assert.Contains(Get<System.Collections.IList>(form, "gameStrings").Cast<GameString>(), s => s.str == "+8");
			Assert.Single(Get<System.Collections.IList>(Board, "explosionList"));
			Assert.Equal(20, Get<int>(Board, "explosionTime"));
		}

		[Fact]
		public void AnOverflowingBarRaisesTheLevel()
		{
			form.StartGame();
			// A level time of 370 plus the gain from the four-tile group overflows the bar. The
			// level rises to 2 and the time restarts at 200; the next level tick then takes off
			// 1.5.
			Set(form, "levelTime", 370.0);
			Place(0, 0, 3); Place(0, 1, 3); Place(0, 2, 3); Place(0, 3, 3);
			FrameTick();

			Assert.Equal(2, form.GetLevel());
			Assert.Equal(200.0, Get<double>(form, "levelTime"));
			Assert.Contains(Get<System.Collections.IList>(form, "gameStrings").Cast<GameString>(), s => s.str == "Level Up");
			LevelTick();
			Assert.Equal(198.5, Get<double>(form, "levelTime"));
		}

		/// <summary>
		/// A level time of 0.5 runs out on the first tick and sets mEndGame. A second tick follows
		/// before the record is read.
		/// </summary>
		void EndGame(int level, int score)
		{
			form.StartGame();
			Set(form, "mLevel", level);
			Set(form, "mScore", score);
			Set(form, "levelTime", 0.5);
			LevelTick();
			Assert.True(Get<bool>(form, "mEndGame"));
			LevelTick();
		}

		void AssertRecord(string line, int level, int score)
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyName);
			Assert.Equal(level, key.GetValue("Level"));
			Assert.Equal(score, key.GetValue("Scores"));
			// scoreInfo starts with "New record: " when this game set the record, and with "Best
			// scores: " otherwise.
			Assert.Equal(line + "Level " + level + ", Scores: " + score, Get<string>(form, "scoreInfo"));
		}

		[Fact]
		public void GameOverKeepsTheBetterRecord()
		{
			// A higher level wins whatever the score, so 1/500 loses to 2/10. At the same level
			// the higher score wins, and 3/0 beats 2/11.
			EndGame(2, 10);
			AssertRecord("New record: ", 2, 10);
			EndGame(1, 500);
			AssertRecord("Best scores: ", 2, 10);
			EndGame(2, 9);
			AssertRecord("Best scores: ", 2, 10);
			EndGame(2, 11);
			AssertRecord("New record: ", 2, 11);
			EndGame(3, 0);
			AssertRecord("New record: ", 3, 0);
		}

		[Theory]
		[InlineData(240, 320)]
		[InlineData(320, 240)]
		public void LayoutFollowsTheClientArea(int width, int height)
		{
			form.ClientSize = new Size(width, height);

			foreach (Control button in form.Controls)
				Assert.True(form.ClientRectangle.Contains(button.Bounds), button.Text);
			Assert.InRange(Board.GetTop(), 0, height);
			Assert.InRange(Board.GetBottom(), 0, height);
			// In portrait the board is centred across the width; in landscape its right edge sits
			// 6 px from the client edge.
			if (width < height)
				Assert.Equal(width - Board.GetRight(), Board.GetLeft());
			else
				Assert.Equal(width - 6, Board.GetRight());
		}
	}
}
