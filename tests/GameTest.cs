using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ExplodeIt.Tests
{
	/// <summary>
	/// Creates and shows the form as Program does, on an empty registry of the tests' own, and
	/// reaches the game's private state by reflection.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		protected const string KeyName = "Software\\SellaVex\\EI1";
		protected readonly ExplodeForm form;

		static GameTest()
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		}

		protected GameTest()
		{
			Registry.LocalMachine.DeleteSubKeyTree(KeyName, false);
			form = new ExplodeForm();
			form.Show();
		}

		public void Dispose()
		{
			// Disposing the form leaves its timers running, and they would tick in a later test's dialog.
			Get<Timer>(form, "levelTimer").Stop();
			Get<Timer>(form, "frameTimer").Stop();
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				f.Dispose();
			form.Dispose();
		}

		internal BoardManager Board { get { return Get<BoardManager>(form, "board"); } }
		internal int[,] BoardData { get { return Get<int[,]>(Board, "boardData"); } }
		internal List<Cell> Cells { get { return Get<List<Cell>>(Board, "cellList"); } }

		protected static T Get<T>(object o, string name)
		{
			return (T)Field(o, name).GetValue(o);
		}

		protected static void Set(object o, string name, object value)
		{
			Field(o, name).SetValue(o, value);
		}

		static FieldInfo Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		protected void Call(string name, params object[] args)
		{
			typeof(ExplodeForm).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(form, args);
		}

		protected void LevelTick() { form.levelTimerUpdate(Get<Timer>(form, "levelTimer"), EventArgs.Empty); }

		protected void FrameTick() { form.frameTimerUpdate(Get<Timer>(form, "frameTimer"), EventArgs.Empty); }

		protected void Tap(int x, int y)
		{
			Call("ExplodeForm_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		protected void Click(string menuItem)
		{
			Get<MenuItem>(form, menuItem).PerformClick();
		}

		/// <summary>Puts a settled tile of the given colour on the inner board, as AddCells does.</summary>
		protected void Place(int bx, int by, int type)
		{
			int cellSize = Get<int>(Board, "cellSize");
			Cell c = new Cell();
			c.x = c.dest_x = Board.GetLeft() + bx * cellSize + cellSize;
			c.y = c.dest_y = Board.GetTop() + by * cellSize + cellSize;
			c.type = BoardData[bx, by] = type;
			c.bx = bx;
			c.by = by;
			Cells.Add(c);
		}

		/// <summary>The centre of cell (gx, gy) of the drawn 9x9 grid, magnets included.</summary>
		protected void TapGrid(int gx, int gy)
		{
			int cellSize = Get<int>(Board, "cellSize");
			Tap(Board.GetLeft() + gx * cellSize + cellSize / 2, Board.GetTop() + gy * cellSize + cellSize / 2);
		}

		/// <summary>Answers the next modal dialog, such as a message box, from within its own loop.</summary>
		protected static void AnswerDialog(DialogResult answer)
		{
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.Modal)
					{
						timer.Stop();
						f.DialogResult = answer;
						return;
					}
				}
			};
			timer.Start();
		}

		protected static T OpenForm<T>() where T : Form
		{
			foreach (Form f in Application.OpenForms)
				if (f is T)
					return (T)f;
			return null;
		}
	}
}
