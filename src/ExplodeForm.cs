/*
 * Runs a tap-to-explode puzzle game in one maximized form that owns the board, the timers, the
 * score and all drawing. Two timers drive it. The 50 ms frame timer advances the board and
 * repaints. The 300 ms level timer feeds new cells and drains the level clock until it runs out,
 * and then the result is stored in the registry. OnPaint builds each frame in an off-screen bitmap
 * according to the current GameState, and OnResize keeps that bitmap, the board size and the menu
 * buttons in step with the client area. A static instance set by the constructor exposes sound,
 * score, level, scale and settings.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices; // dll imports

namespace ExplodeIt
{
	public class ExplodeForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Chooses what OnPaint draws and how clicks are handled; only Menu and Game are ever
		/// assigned in this class, because the scores and how-to-play buttons open separate forms.
		/// </summary>
		private enum GameState
		{
			Menu,
			Game,
			Scores,
			HowPlay,
		}
		
		private System.ComponentModel.IContainer components;

		// globals
		private static ExplodeForm instance = null;
		
		private string strAppDir;
		private string strDataDir;
		/// <summary>
		/// 1 when the client area is wider than tall, set in OnResize; it moves the time bar and
		/// the Level Up text into the strip left of the board.
		/// </summary>
		private int isLandscape;

		/// <summary>
		/// 2 when either client dimension exceeds 400 pixels, else 1; it multiplies button sizes,
		/// bar heights and text offsets.
		/// </summary>
		private int scaleFactor = 1;
		
		Font gameFont;
		Font bigFont;
		
		/// <summary>
		/// Remaining level clock; it starts at maxLevelTime / 2 = 200, grows by 40 per SetScore
		/// call and shrinks on each level tick, and the game ends once it drops below zero.
		/// </summary>
		double levelTime;
		int mLevel = 1;
		int mScore = 0;
		bool mEndGame = false;
		ExpirationManager expirationManager = new ExpirationManager();
		
		/// <summary>
		/// Off-screen frame buffer matching the client size; OnResize recreates it and OnPaint
		/// copies it to the screen at the end.
		/// </summary>
		Bitmap mBackBitmap;
		Bitmap mMenuBitmap;
		Bitmap mEndGameBitmap;

		/// <summary>
		/// End-of-game text built by SaveScore and drawn under the end-game image.
		/// </summary>
		string scoreInfo = "";
		
		BoardManager board;
		
		int maxLevelTime = 400;
		
		/// <summary>
		/// Floating texts shown during play; each loses one unit of time per paint and is dropped
		/// once its time goes below zero.
		/// </summary>
		List<GameString> gameStrings = new List<GameString>();
		
		public int aboutShown = 0;
		
		bool soundEnabled = true;
		bool shakeEnabled = true;
		
		gButton btnStartGame;
		gButton btnScores;
		gButton btnHowPlay;
		GameState gameState;

		Timer frameTimer;
		Timer levelTimer;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.MenuItem menuBackToMenu;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuDisableShaking;
		private System.Windows.Forms.MenuItem menuDisableSound;
		private System.Windows.Forms.MenuItem menuItem5;
		
		#region P/Invoke declarations
		/// <summary>
		/// Plays a wave file through the device's PlaySound; Play passes the filename and
		/// asynchronous flags so the call does not wait for the sound.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="PlaySound", SetLastError=true)]
		private static extern bool PlaySound(string pszSound, IntPtr hMod, SoundFlags sf);

		/// <summary>
		/// Flag values for PlaySound that combine with bitwise OR, as Play does.
		/// </summary>
		[FlagsAttribute]
		public enum SoundFlags : int
		{
			SND_SYNC		=0x0000,
			SND_ASYNC		=0x0001,
			SND_NODEFAULT	=0x0002,
			SND_MEMORY		=0x0004,
			SND_LOOP		=0x0008,
			SND_NOSTOP		=0x0010,
			SND_NOWAIT		=0x00002000,
			SND_ALIAS		=0x00010000,
			SND_ALIAS_ID	=0x00110000,
			SND_FILENAME	=0x00020000,
			SND_RESOURCE	=0x00040004,
		}
		#endregion

		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.menuBackToMenu = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuDisableShaking = new System.Windows.Forms.MenuItem();
			this.menuDisableSound = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "New";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuAbout);
			this.menuItem2.MenuItems.Add(this.menuItem6);
			this.menuItem2.MenuItems.Add(this.menuDisableShaking);
			this.menuItem2.MenuItems.Add(this.menuDisableSound);
			this.menuItem2.MenuItems.Add(this.menuItem5);
			this.menuItem2.MenuItems.Add(this.menuBackToMenu);
			this.menuItem2.MenuItems.Add(this.menuExit);
			this.menuItem2.Text = "Options";
			// 
			// menuAbout
			// 
			this.menuAbout.Text = "About";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// menuBackToMenu
			// 
			this.menuBackToMenu.Text = "Back to menu";
			this.menuBackToMenu.Click += new System.EventHandler(this.menuBackToMenu_Click);
			// 
			// menuExit
			// 
			this.menuExit.Text = "Exit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuDisableShaking
			// 
			this.menuDisableShaking.Text = "Disable board shaking";
			this.menuDisableShaking.Click += new System.EventHandler(this.menuDisableShaking_Click);
			// 
			// menuDisableSound
			// 
			this.menuDisableSound.Text = "Disable sound";
			this.menuDisableSound.Click += new System.EventHandler(this.menuDisableSound_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "-";
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "-";
			// 
			// ExplodeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu1;
			this.Name = "ExplodeForm";
			this.Text = "Explode IT!";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ExplodeForm_MouseUp);
			this.ResumeLayout(false);
		}

		public ExpirationManager GetExpirationManager()
		{
			return expirationManager;
		}
		
		/// <summary>
		/// wav is read as a file path because of SND_FILENAME, and SND_ASYNC makes the call return
		/// before playback ends; nothing plays while sound is disabled from the menu.
		/// </summary>
		public void Play(string wav)
		{
			if (soundEnabled == true)
				PlaySound(wav, IntPtr.Zero, (SoundFlags.SND_FILENAME | SoundFlags.SND_ASYNC));
		}
		
		public static ExplodeForm GetInstance()
		{
			return ExplodeForm.instance;
		}
		
		~ExplodeForm()
		{
			mBackBitmap.Dispose();
			mMenuBitmap.Dispose();
		}
		
		/// <summary>
		/// Order matters: the data folder must be known before InitBitmaps loads images from it,
		/// and scaleFactor must be set before InitUI sizes the buttons.
		/// </summary>
		public ExplodeForm()
		{
			InitializeComponent();
			instance = this;
			
			// Uses the directory of the running module, so data files are looked up next to the
			// executable rather than in the working directory.
			strAppDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
			strDataDir = Path.Combine(strAppDir, "data") + Path.DirectorySeparatorChar;

			scaleFactor = 1;
			// Example: a 480x588 client gives scaleFactor 2, so each button becomes 280x60.
			if (this.ClientSize.Width > 400 || this.ClientSize.Height > 400)
			{
				scaleFactor = 2;
			}

			board = new BoardManager();
			board.SetSize(this.ClientSize.Width, this.ClientSize.Height);

			gameFont = new System.Drawing.Font("Tahoma", 14, FontStyle.Bold);
			bigFont = new System.Drawing.Font("Tahoma", 30, FontStyle.Bold);
			
			gameState = GameState.Menu;
			
			
			InitBitmaps();
			InitTimers();
			InitUI();
		}

		/// <summary>
		/// Buttons are only created and sized here; OnResize positions them, which is why it checks
		/// btnStartGame for null.
		/// </summary>
		public void InitUI()
		{
			btnStartGame = new gButton();
			btnStartGame.Text = "Start!";
			btnStartGame.Size = new System.Drawing.Size(140 * scaleFactor, 30 * scaleFactor);
			btnStartGame.Click += new System.EventHandler(this.btnStartGame_Click);
			this.Controls.Add(btnStartGame);
			
			btnScores = new gButton();
			btnScores.Text = "Best scores";
			btnScores.Size = new System.Drawing.Size(140 * scaleFactor, 30 * scaleFactor);
			btnScores.Click += new System.EventHandler(this.btnScores_Click);
			this.Controls.Add(btnScores);

			btnHowPlay = new gButton();
			btnHowPlay.Text = "How to play";
			btnHowPlay.Size = new System.Drawing.Size(140 * scaleFactor, 30 * scaleFactor);
			btnHowPlay.Click += new System.EventHandler(this.btnHowPlay_Click);
			this.Controls.Add(btnHowPlay);
		}
		
		public void btnStartGame_Click(object sender, System.EventArgs e)
		{
			StartGame();
		}

		public void btnScores_Click(object sender, System.EventArgs e)
		{
			ScoresForm f = new ScoresForm();
			f.Show();
		}

		public void btnHowPlay_Click(object sender, System.EventArgs e)
		{
			HowToPlay f = new HowToPlay();
			f.Show();
		}
		
		/// <summary>
		/// Resets score, level and end flag and starts the clock at half of maxLevelTime, 200;
		/// hiding the menu buttons lets clicks on the form reach the board.
		/// </summary>
		public void StartGame()
		{
			gameState = GameState.Game;
			btnStartGame.Hide();
			btnHowPlay.Hide();
			btnScores.Hide();
			levelTime = maxLevelTime / 2;
			mScore = 0;
			mLevel = 1;
			mEndGame = false;
			board.Clear();
		}
		
		/// <summary>
		/// Each call adds 40 to the clock; once it passes 400 the clock drops back to 200, the
		/// level rises and a Level Up string is queued. Example: at 390 a call gives 430, so level
		/// 1 becomes 2 with the clock at 200. s replaces the score rather than adding to it.
		/// </summary>
		public void SetScore(int s)
		{
			levelTime += 40;
			if (levelTime > maxLevelTime)
			{
				levelTime = maxLevelTime / 2;
				mLevel += 1;
				
				GameString str = new GameString();
				str.str = "Level Up";
				// OnPaint does not draw Level Up at these coordinates; it recognises the text and
				// centers it over the board instead.
				str.x = (board.GetRight() - board.GetLeft()) / 2;
				str.y = (board.GetBottom() - board.GetTop()) / 2; 
				gameStrings.Add(str);
			}
			
			mScore = s;
		}
		
		public void AddGameString(string str, int x, int y)
		{
			GameString gstr = new GameString();
			gstr.str = str;
			gstr.x = x;
			gstr.y = y;
			
			gameStrings.Add(gstr);
		}
		
		public void ExitGame()
		{
			Close();
		}

		public int GetScore() { return mScore; }
		
		public int GetLevel() { return mLevel; }
		
		/// <summary>
		/// Both are Windows Forms timers, so Tick runs on the UI thread alongside painting and
		/// clicks.
		/// </summary>
		public void InitTimers()
		{
			frameTimer = new Timer();
			frameTimer.Interval = 50;
			frameTimer.Enabled = true;
			frameTimer.Tick += new EventHandler(this.frameTimerUpdate);
			
			levelTimer = new Timer();
			levelTimer.Interval = 300;
			levelTimer.Enabled = true;
			levelTimer.Tick += new EventHandler(this.levelTimerUpdate);
		}

		/// <summary>
		/// Every 300 ms during play this adds mLevel * 2 cells and subtracts (mLevel + 1) / 2.0
		/// from the clock. Example: level 1 loses 1.0 per tick, so a fresh clock of 200 lasts 200
		/// ticks, about 60 seconds, without scoring; level 3 loses 2.0 per tick and adds 6 cells.
		/// </summary>
		public void levelTimerUpdate(object sender, System.EventArgs e)
		{
			if (sender == levelTimer)
			{			
				if (expirationManager.IsDemoVersion() == true)
				{
					// Both flags are set on first show, so the demo About form opens at most once
					// per run.
					if (aboutShown == 0 && donotshowabout == 0)
					{
						aboutShown = 1;
						expirationManager.CheckExpirationTime();
						donotshowabout = 1;
						AboutForm f = new AboutForm();
						f.Show();
					}
				}


				// add blocks
				if (gameState == GameState.Game)
				{
					for (int i = 0; i < mLevel*2; i++)
					{
						board.AddCells();
					}
					
					levelTime -= (mLevel + 1) / 2.0;
					// mEndGame makes SaveScore run once per game, even though the clock stays
					// negative on later ticks.
					if (levelTime < 0 && mEndGame == false)
					{
						mEndGame = true;
						SaveScore();
					}
				}
			}
		}
		
		/// <summary>
		/// Reads the stored best level and score. The stored pair is replaced when none could be
		/// read, when the current level is higher, or when the level is equal and the score is
		/// higher. Level outranks score: a stored level 3 with 900 loses to level 4 with 100.
		/// </summary>
		public void SaveScore()
		{
			int level = 0;
			int scores = 0;
			
			bool newRecord = false;
			
			scoreInfo = "Best scores: ";
			
			Microsoft.Win32.RegistryKey key;
			try
			{
				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\SellaVex\\EI1");
				level = (int)key.GetValue("Level");
				scores = (int)key.GetValue("Scores");
				key.Close();
				// Despite its name, newRecord true here means a stored best was read; false means
				// it was missing or unreadable, so the current result gets written.
				newRecord = true;
			}
			catch (Exception)
			{
				newRecord = false;
			}

			if (newRecord == false || level < mLevel || (level == mLevel && scores < mScore) )
			{
				Microsoft.Win32.RegistryKey key2 = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\SellaVex\\EI1");
				key2.SetValue("Level", mLevel);
				key2.SetValue("Scores", mScore);
				level = mLevel;
				scores = mScore;
				scoreInfo = "New record: ";
				key2.Close();
			}
			// Shows either the kept best or the values just written.
			scoreInfo += "Level " + level + ", Scores: " + scores;
		}
		
		public string GetDataDir() { return strDataDir; }
		
		/// <summary>
		/// Every 50 ms the board advances only during play, but the form repaints in every state so
		/// the menu image is drawn too.
		/// </summary>
		public void frameTimerUpdate(object sender, System.EventArgs e)
		{
			if (sender == frameTimer)
			{
				if (gameState == GameState.Game)
				{
					board.Update();
				}
				
				Invalidate();
			}
		}
		
		public void InitBitmaps()
		{
			mBackBitmap = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
			mMenuBitmap = new Bitmap(strDataDir+"menuImage.png");
			mEndGameBitmap = new Bitmap(strDataDir+"endgame.png");

		}
		
		/// <summary>
		/// Everything is drawn into mBackBitmap and copied to the screen in one DrawImage; together
		/// with the empty OnPaintBackground this avoids flicker.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = Graphics.FromImage(mBackBitmap);
			
			if (gameState == GameState.Game)
			{
				board.Draw(g);
				
				if (mEndGame == false)
				{
					// draw game stuff
					if (isLandscape == 0)
					{
						// The bar width scales with the clock: at client width 240 and levelTime
						// 200 the red part is 200/400 * 220 = 110 pixels inside a 220-pixel frame.
						int width = (int)(levelTime / maxLevelTime * (this.ClientSize.Width - 20));
				
						g.FillRectangle(Brushes.Red, new Rectangle(10, board.GetBottom() + 10, width, 14 * scaleFactor));
						g.DrawRectangle(Pens.Black, new Rectangle(10, board.GetBottom() + 10, this.ClientSize.Width - 20, 14 * scaleFactor));
					}	
					else
					{
						// In landscape the bar sits left of the board, and its full length is the
						// board's left edge minus 20.
						int height = (int)(levelTime / maxLevelTime * (board.GetLeft() - 20));
					
						g.FillRectangle(Brushes.Red, new Rectangle(10, board.GetBottom() - 50 * scaleFactor, height, 14 * scaleFactor));
						g.DrawRectangle(Pens.Black, new Rectangle(10, board.GetBottom() - 50 * scaleFactor, board.GetLeft() - 20, 14 * scaleFactor));						
					}
				}
				
				// draw strings
				foreach (GameString str in gameStrings)
				{
					SizeF size = g.MeasureString(str.str, gameFont);
					
					StringFormat sFormat = new StringFormat();
					sFormat.Alignment = StringAlignment.Center;
					// Level Up is matched by its text and centered over the board. Other strings
					// are centered on their own x and y and rise by scaleFactor pixels for each
					// unit of time they lose, offset by 60 - time.
					if (str.str == "Level Up")
					{
						if (isLandscape == 0)
						{
							g.DrawString(str.str, gameFont, Brushes.Red, new RectangleF(0, board.GetTop() + (board.GetBottom() - board.GetTop()) / 2,
								this.ClientSize.Width, this.ClientSize.Height), sFormat);
						}
						else
						{
							g.DrawString(str.str, gameFont, Brushes.Red, new RectangleF(0, board.GetBottom() - 80 * scaleFactor,
								board.GetLeft(), this.ClientSize.Height), sFormat);
						}
					}
					else
						g.DrawString(str.str, gameFont, Brushes.Red, new Rectangle((int)(str.x-size.Width/2), (int)(str.y-size.Height/2-(60-str.time) * scaleFactor), (int) size.Width, (int) size.Height));
					
					sFormat.Dispose();

					str.time -= 1;	
				}
				
				// Expired strings are removed in a second pass, because the foreach above cannot
				// change the list it is iterating.
				for (int i=0; i < gameStrings.Count; i++)
				{
					GameString str = gameStrings[i];
					if (str.time < 0)
					{
						gameStrings.Remove(str);
					}
				}


				if (mEndGame == true)
				{
					StringFormat sFormat = new StringFormat();
					sFormat.Alignment = StringAlignment.Center;

					// Filling with the colour of the end image's top-left pixel carries the
					// image's background across the whole client area.
					SolidBrush endBrush = new SolidBrush(mEndGameBitmap.GetPixel(0, 0));
					g.FillRectangle(endBrush, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
					endBrush.Dispose();
					
					// Portrait draws the image as a square of width - 20 below a top gap;
					// landscape centers a client-height-wide image horizontally.
					if (this.ClientSize.Width < this.ClientSize.Height)
					{					
						g.DrawImage(mEndGameBitmap, new Rectangle(0, 40*scaleFactor, this.ClientSize.Width - 20, this.ClientSize.Width - 20), new Rectangle(0, 0, mEndGameBitmap.Width, mEndGameBitmap.Height), GraphicsUnit.Pixel);
						g.DrawString(scoreInfo, gameFont, Brushes.OrangeRed, new RectangleF(0, this.ClientSize.Height - 20*scaleFactor, this.ClientSize.Width, 50 * scaleFactor), sFormat);
					}
					else
					{
						g.DrawImage(mEndGameBitmap, new Rectangle(this.ClientSize.Width/2 - this.ClientSize.Height/2, 10*scaleFactor, this.ClientSize.Height, this.ClientSize.Height - 20*scaleFactor), new Rectangle(0, 0, mEndGameBitmap.Width, mEndGameBitmap.Height), GraphicsUnit.Pixel);											
						g.DrawString(scoreInfo, gameFont, Brushes.OrangeRed, new RectangleF(0, this.ClientSize.Height - 20*scaleFactor, this.ClientSize.Width, 20 * scaleFactor), sFormat);
					}
					
					sFormat.Dispose();
				}
			}
			
			
			if (gameState == GameState.Menu)
			{
				g.FillRectangle(Brushes.Black, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
				
				// Small screens draw the menu image at half size, centered vertically when the
				// client is taller than the scaled image; large screens draw it at full size from
				// the top-left.
				if (scaleFactor == 1)
				{
					int top = 0;
					if (this.ClientSize.Height > (mMenuBitmap.Height / 2))
						top = (this.ClientSize.Height - mMenuBitmap.Height/2) / 2;
				
					g.DrawImage(mMenuBitmap, new Rectangle(0, top, mMenuBitmap.Width / 2, mMenuBitmap.Height / 2), new Rectangle(0, 0, mMenuBitmap.Width, mMenuBitmap.Height), GraphicsUnit.Pixel);
				}
				else
					g.DrawImage(mMenuBitmap, new Rectangle(0, 0, mMenuBitmap.Width, mMenuBitmap.Height), new Rectangle(0, 0, mMenuBitmap.Width, mMenuBitmap.Height), GraphicsUnit.Pixel);
			}			
			
			e.Graphics.DrawImage(mBackBitmap, 0, 0);
			g.Dispose();
		}
		
		public int GetScaleFactor()
		{
			return scaleFactor;
		}

		/// <summary>
		/// Left empty so the background is not erased before OnPaint, which covers the client area
		/// with the back buffer.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// do nothing
		}
		
		/// <summary>
		/// The null checks let this run before the constructor has created the bitmap, the board
		/// and the buttons.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (mBackBitmap != null)
			{
				mBackBitmap.Dispose();
				mBackBitmap = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
			}
			
			isLandscape = 0;
			if (this.ClientSize.Width > this.ClientSize.Height)
				isLandscape = 1;
			
			if (board != null)
			{
				board.SetSize(this.ClientSize.Width, this.ClientSize.Height);
			}
			
			if (btnStartGame != null)
			{
				// The buttons stack upward from the bottom-right corner: Scores sits 20 pixels
				// from the edges, How to play 10 above it and Start 10 above that. Each line uses
				// the Top set by the line before, so the order must stay.
				btnScores.Location = new System.Drawing.Point(this.ClientSize.Width - btnStartGame.Width - 20, this.ClientSize.Height - btnStartGame.Height - 20);
				btnHowPlay.Location = new System.Drawing.Point(this.ClientSize.Width - btnStartGame.Width - 20, btnScores.Top - btnHowPlay.Height - 10);
				btnStartGame.Location = new System.Drawing.Point(this.ClientSize.Width - btnStartGame.Width - 20, btnHowPlay.Top - btnStartGame.Height - 10);
			}
		}

		/// <summary>
		/// During play a click goes to the board until the game ends, and after that any click
		/// starts a new game; in the menu the buttons handle input instead.
		/// </summary>
		private void ExplodeForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (gameState == GameState.Game)
			{
				if (mEndGame == false)
				{
					board.OnClick(e.X, e.Y);
				}
				else
				{
					StartGame();
				}
			}
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			AboutForm f = new AboutForm();
			f.Show();
		}

		/// <summary>
		/// The New item asks for confirmation first, because StartGame discards the current game.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			DialogResult dialogResult;
			dialogResult = MessageBox.Show("Do you want start new game?", "Explode it", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

			if (dialogResult == DialogResult.Yes)
			{
				StartGame();
			}
		}		
		
		/// <summary>
		/// Leaves the game fields as they are; only the state and the buttons change, and Start
		/// resets everything later.
		/// </summary>
		private void menuBackToMenu_Click(object sender, System.EventArgs e)
		{
			gameState = GameState.Menu;
			btnHowPlay.Show();
			btnStartGame.Show();
			btnScores.Show();
		}

		/// <summary>
		/// Toggles the flag read through IsShakingEnabled and relabels the item with the action the
		/// next click will perform.
		/// </summary>
		private void menuDisableShaking_Click(object sender, System.EventArgs e)
		{
			if (shakeEnabled == true)
			{
				shakeEnabled = false;
				menuDisableShaking.Text = "Enable board shaking";
			}
			else
			{
				shakeEnabled = true;
				menuDisableShaking.Text = "Disable board shaking";
			}
		}
		
		public bool IsShakingEnabled()
		{
			return shakeEnabled;
		}
		
		/// <summary>
		/// Toggles the flag checked by Play and IsSoundEnabled; the label names the next action.
		/// </summary>
		private void menuDisableSound_Click(object sender, System.EventArgs e)
		{
			if (soundEnabled == true)
			{
				soundEnabled = false;
				menuDisableSound.Text = "Enable sound";
			}
			else
			{
				soundEnabled = true;
				menuDisableSound.Text = "Disable sound";
			}			
		}
		
		public bool IsSoundEnabled()
		{
			return soundEnabled;
		}	

		/// <summary>
		/// Set together with aboutShown when the demo About form first appears; nothing in this
		/// class clears it.
		/// </summary>
		int donotshowabout;
	}
}
