/*
 * Runs a tile board of cellXCount-2 by cellYCount-2 squares set inside a larger grid whose outer
 * ring holds clickable magnets. SetSize works out cellSize and the offsets that spawning, clicks
 * and drawing all rely on. AddCells spawns tiles at random, and OnClick slides the tiles of one
 * row or column toward the clicked magnet. Each frame, Update animates the tiles and, once none is
 * sliding, calls RaiseExplosion to clear, score and animate groups of four or more alike.
 * boardData holds each square's type and cellList the drawn tiles; every path that changes one
 * also changes the other, keeping each nonzero square paired with a Cell of matching bx, by.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Collections.Generic;

namespace ExplodeIt
{
	class BoardManager
	{
		private int mWidth;
		private int mHeight;
		
		/// <summary>
		/// Grid size including the magnet ring, so the playable board is 7 by 7.
		/// </summary>
		private int cellXCount;
		private int cellYCount;
		
		/// <summary>
		/// Pixel origin of the grid. Draw shifts it for screen shake and restores it before
		/// returning.
		/// </summary>
		private int mXOff;
		private int mYOff;
		
		private int cellSize;
		
		private Random		random = new Random();
		private List<Cell>  cellList = new List<Cell>();
		private List<Explosion> explosionList = new List<Explosion>();
		
		/// <summary>
		/// Frames of screen shake left: set to 20 by each explosion and counted down once per Draw.
		/// </summary>
		private int explosionTime;
		
		/// <summary>
		/// 0 means empty and 1 to 4 is a tile type, indexed [x, y] in board squares without the
		/// ring.
		/// </summary>
		private int [,] boardData;
		
		private Bitmap[] cellsBitmap;
		private Bitmap[] magnesBitmap;
		private Bitmap magnetizerBitmap;
		private Bitmap[] explosionBitmaps;
		private Font gameFont;
		private Bitmap backgroundB;
		
		/// <summary>
		/// Pixel position of the highlight on the last clicked magnet. magnetizerCount is how many
		/// more Draw calls show it.
		/// </summary>
		private int magnetizerX;
		private int magnetizerY;
		private int magnetizerCount;
		
		public BoardManager()
		{
			cellXCount = 9;
			cellYCount = 9;
			
			boardData = new int[cellXCount-2, cellYCount-2];
			
			cellsBitmap = new Bitmap[4];
			magnesBitmap = new Bitmap[4];
			
			for(int i=0; i<4; i++)
			{
				// Tile images are numbered 1 to 4 to match tile types. Magnet images are numbered
				// 0 to 3 by side.
				cellsBitmap[i] = new Bitmap(ExplodeForm.GetInstance().GetDataDir() + "cell_" + (i+1) + ".png");
				magnesBitmap[i] = new Bitmap(ExplodeForm.GetInstance().GetDataDir() + "magnes_" + i + ".png");
			}
			magnetizerBitmap = new Bitmap(ExplodeForm.GetInstance().GetDataDir() + "magnetizer.png");
			
			explosionBitmaps = new Bitmap[6];
			
			for(int i=0; i<6; i++)
			{
				explosionBitmaps[i] = new Bitmap(ExplodeForm.GetInstance().GetDataDir() + (i+1) + ".png");
			}
			
			backgroundB = new Bitmap(ExplodeForm.GetInstance().GetDataDir() + "background.png");
			
			gameFont = new Font("Tahoma", 12, FontStyle.Bold);
		}
		
		~BoardManager()
		{
			for(int i=0; i<4; i++)
			{
				cellsBitmap[i].Dispose();
				magnesBitmap[i].Dispose();
			}
			magnetizerBitmap.Dispose();
		}
		
		public void SetSize(int w, int h)
		{
			mWidth = w;
			mHeight = h;
			
			// Size must come first, because the tile positions are computed from cellSize and the
			// offsets.
			CalculateCellSize();
			CalculateCellPos();
		}
		
		private void CalculateCellPos()
		{
			foreach(Cell c in cellList)
			{
				// The extra cellSize skips the magnet ring, so board cell 0 is drawn in grid cell
				// 1. Snapping x to dest_x also cancels any slide in progress.
				c.x = c.dest_x = mXOff + c.bx * cellSize + cellSize;
				c.y = c.dest_y = mYOff + c.by * cellSize + cellSize;
			}
		}
		
		/// <summary>
		/// In portrait the grid fits the width and is centred. At 300x500, cellSize = 33, mXOff = 1
		/// and mYOff = 250 - 297/2 = 102. In landscape it fits the height and sits 6 px from the
		/// right edge, leaving the left side for the score text. At 640x480, cellSize = 53, mXOff =
		/// 157 and mYOff = 2.
		/// </summary>
		private void CalculateCellSize()
		{
			if(mWidth < mHeight)
			{
				cellSize = mWidth / cellXCount;
				
				mXOff = (mWidth - (cellXCount * cellSize)) / 2;
				mYOff = (mHeight / 2) - cellYCount * cellSize / 2;
			}
			else
			{
				cellSize = mHeight / cellYCount;
				
				mXOff = mWidth - cellXCount * cellSize - 6;
				mYOff = (mHeight / 2) - cellYCount * cellSize / 2;
			}
		}
		
		/// <summary>
		/// These edges bound the whole grid, magnet ring included.
		/// </summary>
		public int GetTop()
		{
			return mYOff;
		}
		public int GetBottom()
		{
			return mYOff + cellSize * cellYCount;
		}
		public int GetLeft()
		{
			return mXOff;
		}
		public int GetRight()
		{
			return mXOff + cellSize * cellXCount;
		}
		
		/// <summary>
		/// The spawn chance falls as the board fills. With no tiles any roll above 0 passes, so it
		/// is 99%. With 24 of 49 filled, percent is about 0.49, so only rolls of 0.49 to 0.99 pass,
		/// which is 50%. When the board is full nothing spawns. If the chosen square is taken, this
		/// call adds nothing and does not retry.
		/// </summary>
		public void AddCells()
		{
			int total = (cellXCount-2) * (cellYCount-2);
			
			double percent = (double)cellList.Count / total;
			
			if(random.Next(100) / 100.0 > percent)
			{
				int xx = random.Next(cellXCount-2);
				int yy = random.Next(cellYCount-2);
				
				if(boardData[xx, yy] == 0)
				{
					boardData[xx, yy] = random.Next(4) + 1;
					
					Cell c = new Cell();
					
					// The tile starts at its destination so it does not slide, and frame 0 makes
					// it grow in from nothing.
					c.x = c.dest_x = mXOff + xx * cellSize + cellSize;
					c.y = c.dest_y = mYOff + yy * cellSize + cellSize;
					
					c.type = boardData[xx, yy];
					
					c.frame = 0;
					
					c.bx = xx;
					c.by = yy;
					
					cellList.Add(c);
				}
			}
		}
		
		/// <summary>
		/// Called once per frame. A tile at rest grows by 2 times the scale factor until it fills
		/// its square. A sliding tile moves by its truncated speed.
		/// </summary>
		public void Update()
		{
			bool move = false;
			foreach(Cell c in cellList)
			{
				if(c.dest_x == c.x && c.dest_y == c.y)
				{
					c.frame += 2 * ExplodeForm.GetInstance().GetScaleFactor();
					
					if(c.frame >= cellSize)
						c.frame = cellSize;
				}
				
				if(c.x_speed != 0)
				{
					c.x += (int)c.x_speed;
					// The speed grows 15% per frame. From -5 it goes -5.75, then -6.6, and the
					// steps are truncated to -5 and -5.
					c.x_speed *= 1.15;
					move = true;
					// Once the tile passes its destination in its direction of travel, it snaps
					// there and stops. move still counts this frame, so matching waits one more
					// frame.
					if((c.x < c.dest_x && c.x_speed < 0) ||
					   (c.x > c.dest_x && c.x_speed > 0))
					{
						c.x = c.dest_x;
						c.x_speed = 0;
					}	
				}
				if(c.y_speed != 0)
				{
					c.y += (int)c.y_speed;
					c.y_speed *= 1.15;
					move = true;
					if((c.y < c.dest_y && c.y_speed < 0) ||
					   (c.y > c.dest_y && c.y_speed > 0))
					{
						c.y = c.dest_y;
						c.y_speed = 0;
					}
				}	
			}
			// Groups are only matched once every slide has finished.
			RaiseExplosion(move);
		}

		/// <summary>
		/// Flood-fills from each occupied square: tm marks squares already in the group, list holds
		/// the group, and temp collects each pass's new neighbours. Passes repeat until one adds
		/// nothing. temp is needed because adding to list while a foreach walks it would throw. A
		/// group smaller than 4 is simply flooded again from each of its other members.
		/// </summary>
		public void RaiseExplosion(bool moved)
		{
			if(moved)
				return;
			
			for(int i=0; i<cellXCount-2; i++)
			{
				for(int j=0; j<cellYCount-2; j++)
				{
					int type = boardData[i, j];
					
					if(type != 0)
					{
						int[,] tm = new int[cellXCount-2, cellYCount-2]; 
						
						for(int a=0; a<cellXCount-2; a++)
						{
							for(int b=0; b<cellYCount-2; b++)
							{
								tm[a, b] = 0;
							}
						}
						
						bool found = true;
						
						tm[i, j] = type;
						
						List<Point> list = new List<Point>();
						list.Clear();
						
						Point point = new Point(i, j);
						List<Point> temp = new List<Point>();
						temp.Clear();
						
						list.Add(point);
						int count = 1;
						while(found)
						{
							found = false;
							foreach(Point p in list)
							{
								// A neighbour joins the group if it is on the board, not yet
								// marked and the same type.
								if(p.X-1 >= 0 && tm[p.X-1, p.Y] == 0 && boardData[p.X-1, p.Y] == type)
								{
									found = true;
									
									tm[p.X-1, p.Y] = type;
									
									Point add = new Point(p.X-1, p.Y);
									temp.Add(add);
									count++;
								}
								if(p.X+1 < cellXCount-2 && tm[p.X+1, p.Y] == 0 && boardData[p.X+1, p.Y] == type)
								{
									found = true;
									
									tm[p.X+1, p.Y] = type;
									
									Point add = new Point(p.X+1, p.Y);
									temp.Add(add);
									count++;
								}
								if(p.Y-1 >= 0 && tm[p.X, p.Y-1] == 0 && boardData[p.X, p.Y-1] == type)
								{
									found = true;
									
									tm[p.X, p.Y-1] = type;
									
									Point add = new Point(p.X, p.Y-1);
									temp.Add(add);
									count++;
								}
								if(p.Y+1 < cellYCount-2 && tm[p.X, p.Y+1] == 0 && boardData[p.X, p.Y+1] == type)
								{
									found = true;
									
									tm[p.X, p.Y+1] = type;
									
									Point add = new Point(p.X, p.Y+1);
									temp.Add(add);
									count++;
								}
							}
							
							foreach(Point p in temp)
							{
								list.Add(p);
							}
							
							temp.Clear();
						}
						
						if(count >= 4)
						{
							int xx = 0, yy = 0;
							// Points are count times level, so a group of 5 at level 3 scores 15.
							ExplodeForm.GetInstance().SetScore(ExplodeForm.GetInstance().GetScore() + count * ExplodeForm.GetInstance().GetLevel());
							foreach(Point p in list)
							{
								boardData[p.X, p.Y] = 0;
								for(int k=0; k<cellList.Count; k++)
								{
									if(cellList[k].bx == p.X && p.Y == cellList[k].by)
									{
										cellList.Remove(cellList[k]);
										
										// Sums each removed square's centre relative to the board.
										// For squares (0..3, 0) with cellSize 40, the x sum is
										// 20+60+100+140 = 320, and dividing by count gives 80.
										xx += p.X * cellSize + cellSize / 2;
										yy += p.Y * cellSize + cellSize / 2;
									}
								}
							}
							
							xx /= count;
							yy /= count;
							
							Explosion ex = new Explosion();
							// Adds the grid offset plus one cellSize for the ring, so the 80 above
							// becomes mXOff + 120.
							ex.x = xx + mXOff + cellSize;
							ex.y = yy + mYOff + cellSize;
							explosionList.Add(ex);
							
							ExplodeForm.GetInstance().AddGameString("+" + (count * ExplodeForm.GetInstance().GetLevel()).ToString(), ex.x, ex.y);

							ExplodeForm.GetInstance().Play(ExplodeForm.GetInstance().GetDataDir() + "explosion.wav");
							
							// Starts the screen shake that Draw applies.
							explosionTime = 20;							
						}
						list.Clear();
					}
				}
			}
		}
		
		/// <summary>
		/// Empties the board and the tile list, leaving explosions and score as they are.
		/// </summary>
		public void Reset()
		{
			for(int i=0; i<cellXCount-2; i++)
			{
				for(int j=0; j<cellYCount-2; j++)
				{
					boardData[i, j] = 0;
				}
			}
			cellList.Clear();
		}
		
		/// <summary>
		/// Hit-tests the four magnet strips of the ring. idy or idx is the board row or column,
		/// with the ring square subtracted. With cellSize 40, mYOff 0 and y = 130, idy = (130 - 40)
		/// / 40 = 2. A corner square either fails the strip bounds or yields index 7 and returns.
		/// The strict comparisons ignore clicks that land exactly on a grid line.
		/// </summary>
		public void OnClick(int x, int y)
		{	
			int idx = -1;
			int idy = -1;
			
			bool left = false;
			bool right = false;
			
			bool top = false;
			bool bottom = false;
			
			if(x > mXOff && x < mXOff + cellSize && y > mYOff+cellSize && y < mYOff + cellSize + cellSize * cellYCount)
			{
				left = true;
				idy = (y - mYOff - cellSize) / cellSize;
				if(idy >= cellYCount-2)
					return;
			}
			
			if(x > mXOff + (cellXCount-1)*cellSize && x < mXOff + cellXCount * cellSize && 
			   y > mYOff+cellSize && y < mYOff + cellSize + cellSize * cellYCount)
			{
				right = true;
				idy = (y - mYOff - cellSize) / cellSize;
				if(idy >= cellYCount-2)
					return;
			}
			
			if(y > mYOff && y < mYOff + cellSize && x > mXOff + cellSize && 
			   x < mXOff + cellSize + cellSize * cellXCount)
			{
				top = true;
				idx = (x - mXOff - cellSize) / cellSize;
				if(idx >= cellXCount-2)
					return;
			}
			
			if(y > mYOff + (cellYCount-1)*cellSize && y < mYOff + cellYCount * cellSize  && 
			   x > mXOff + cellSize && x < mXOff + cellSize + cellSize * cellXCount) 			   
			{
				bottom = true;
				idx = (x - mXOff - cellSize) / cellSize;
				if(idx >= cellXCount-2)
					return;
			}
			
			
			// Puts the highlight on the clicked magnet square for 10 Draw calls and plays the
			// magnet sound.
			if(left)
			{
				magnetizerX = mXOff;
				magnetizerY = idy * cellSize + cellSize + mYOff;
				magnetizerCount = 10;
				ExplodeForm.GetInstance().Play(ExplodeForm.GetInstance().GetDataDir() + "magnes.wav");
			}
			if(right)
			{
				magnetizerX = mXOff + (cellXCount-1) * cellSize;
				magnetizerY = idy * cellSize + cellSize + mYOff;
				magnetizerCount = 10;
				ExplodeForm.GetInstance().Play(ExplodeForm.GetInstance().GetDataDir() + "magnes.wav");
			}
			if(top)
			{
				magnetizerY = mYOff;
				magnetizerX = idx * cellSize + cellSize + mXOff;
				magnetizerCount = 10;
				ExplodeForm.GetInstance().Play(ExplodeForm.GetInstance().GetDataDir() + "magnes.wav");
			}
			if(bottom)
			{
				magnetizerY = mYOff + (cellYCount-1) * cellSize;
				magnetizerX = idx * cellSize + cellSize + mXOff;
				magnetizerCount = 10;
				ExplodeForm.GetInstance().Play(ExplodeForm.GetInstance().GetDataDir() + "magnes.wav");
			}
			
			// Scanning from the left, each empty square pulls in the nearest tile to its right, so
			// order is kept: [0,2,0,3] becomes [2,3,0,0]. The Cell keeps its current x, so Update
			// animates the slide.
			if(left)
			{
				for(int xx = 0; xx < cellXCount-2; xx++)
				{
					if(boardData[xx, idy] == 0)
					{
						for(int from=xx; from < cellXCount-2; from++)
						{
							if(boardData[from, idy] != 0)
							{
								boardData[xx, idy] = boardData[from, idy];
								boardData[from, idy] = 0;
								foreach(Cell c in cellList)
								{
									if(c.bx == from && c.by == idy)
									{
										c.dest_x = mXOff + xx * cellSize + cellSize;
										c.dest_y = mYOff + idy * cellSize + cellSize;
										c.bx = xx;
										// The negative start speed slides the tile left. Update
										// speeds it up and snaps it to dest_x.
										c.x_speed = -5 * ExplodeForm.GetInstance().GetScaleFactor();
									}
								}
								break;
							}
						}
					}
				}
			}
			
			if(right)
			{
				// Mirror of the left case, scanning from the right end: [2,0,3,0] becomes
				// [0,0,2,3].
				for(int xx = cellXCount-3; xx >= 0; xx--)
				{
					if(boardData[xx, idy] == 0)
					{
						for(int from=xx; from >= 0; from--)
						{
							if(boardData[from, idy] != 0)
							{
								boardData[xx, idy] = boardData[from, idy];
								boardData[from, idy] = 0;
								foreach(Cell c in cellList)
								{
									if(c.bx == from && c.by == idy)
									{
										c.dest_x = mXOff + xx * cellSize + cellSize;
										c.dest_y = mYOff + idy * cellSize + cellSize;
										c.bx = xx;
										c.x_speed = 5 * ExplodeForm.GetInstance().GetScaleFactor();
									}
								}
								break;
							}
						}
					}
				}
			}
			
			// Packs the column upward in the same way, using a negative y speed.
			if(top)
			{
				for(int yy = 0; yy < cellYCount-2; yy++)
				{
					if(boardData[idx, yy] == 0)
					{
						for(int from = yy; from < cellYCount-2; from++)
						{
							if(boardData[idx, from] != 0)
							{
								boardData[idx, yy] = boardData[idx, from];
								boardData[idx, from] = 0;
								foreach(Cell c in cellList)
								{
									if(c.bx == idx && c.by == from)
									{
										c.dest_x = mXOff + idx * cellSize + cellSize;
										c.dest_y = mYOff + yy * cellSize + cellSize;
										c.by = yy;
										c.y_speed = -5 * ExplodeForm.GetInstance().GetScaleFactor();
									}
								}
								break;
							}
						}
					}
				}
			}
			
			if(bottom)
			{
				// Packs the column downward, scanning from the bottom row.
				for(int yy = cellYCount-3; yy >= 0; yy--)
				{
					if(boardData[idx, yy] == 0)
					{
						for(int from = yy; from >= 0; from--)
						{
							if(boardData[idx, from] != 0)
							{
								boardData[idx, yy] = boardData[idx, from];
								boardData[idx, from] = 0;
								foreach(Cell c in cellList)
								{
									if(c.bx == idx && c.by == from)
									{
										c.dest_x = mXOff + idx * cellSize + cellSize;
										c.dest_y = mYOff + yy * cellSize + cellSize;
										c.by = yy;
										c.y_speed = 5 * ExplodeForm.GetInstance().GetScaleFactor();
									}
								}
								break;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Empties the board and the tile list, the same as Reset.
		/// </summary>
		public void Clear()
		{
			for(int i=0; i<cellXCount-2; i++)
			{
				for(int j=0; j<cellYCount-2; j++)
				{
					boardData[i, j] = 0;
				}
			}
			
			cellList.Clear();
		}
		
		public void Draw(Graphics g)
		{
			int offx = 0;
			int offy = 0;
			
			if(ExplodeForm.GetInstance().IsShakingEnabled() && explosionTime > 0)
			{
				// Random shake offset. With explosionTime 20 it is Next(10) - 5, which gives -5 to
				// 4. When explosionTime is 1, both terms are 0.
				offx = this.random.Next(explosionTime/2) - explosionTime/4;
				offy = this.random.Next(explosionTime/2) - explosionTime/4;
			}
			
			// The grid and magnets are drawn from the shifted offsets. Tile positions were stored
			// unshifted, so offx and offy are added to them separately.
			mXOff += offx;
			mYOff += offy;
			
			g.DrawImage(backgroundB, 0, 0);
			
			// Ten lines each way bound the nine columns and rows.
			for(int i=0; i <= cellXCount; i++)
			{
				g.DrawLine(Pens.Black, i * cellSize + mXOff, mYOff, i * cellSize + mXOff, mYOff + cellYCount * cellSize);
				g.DrawLine(Pens.Black, mXOff, mYOff + cellSize * i, cellXCount * cellSize + mXOff, mYOff + i * cellSize);
			}
			
			for(int i=1; i<cellXCount-1; i++)
			{
				// Magnet images: 0 top, 2 bottom, 3 left, 1 right. The +1 and cellSize-1 keep them
				// inside the grid lines.
				g.DrawImage(magnesBitmap[0], new Rectangle(mXOff + i * cellSize+1, mYOff + 1, cellSize-1, cellSize-1),
				            new Rectangle(0, 0 ,magnesBitmap[0].Width, magnesBitmap[0].Height), GraphicsUnit.Pixel);
				
				g.DrawImage(magnesBitmap[2], new Rectangle(mXOff + i * cellSize+1, mYOff + 1 + (cellYCount-1) * cellSize, cellSize-1, cellSize-1),
				            new Rectangle(0, 0 ,magnesBitmap[2].Width, magnesBitmap[2].Height), GraphicsUnit.Pixel);
				
				g.DrawImage(magnesBitmap[3], new Rectangle(mXOff + 1, mYOff + 1 + i * cellSize, cellSize-1, cellSize-1),
				            new Rectangle(0, 0 ,magnesBitmap[1].Width, magnesBitmap[1].Height), GraphicsUnit.Pixel);
				
				g.DrawImage(magnesBitmap[1], new Rectangle(mXOff + 1 + (cellXCount-1) * cellSize, mYOff + 1 + i * cellSize, cellSize-1, cellSize-1),
				            new Rectangle(0, 0 ,magnesBitmap[3].Width, magnesBitmap[3].Height), GraphicsUnit.Pixel);
			}
			
			if(magnetizerCount > 0)
			{
				ImageAttributes attr = new ImageAttributes();
				
				// The top-left pixel's colour is made transparent.
				Color key = magnetizerBitmap.GetPixel(0,0);
				
				attr.SetColorKey(key, key);
				
				g.DrawImage(magnetizerBitmap, new Rectangle(magnetizerX+1, magnetizerY+1, cellSize-1, cellSize-1), 
				            0, 0, magnetizerBitmap.Width, magnetizerBitmap.Height, GraphicsUnit.Pixel, attr);
				attr.Dispose();
			}
			// Counts down every Draw, and the highlight shows only while the count is positive.
			magnetizerCount--;
						
			foreach(Cell c in cellList)
			{
				int frame = c.frame;
				int idx = c.type - 1;
				// Draws the tile centred in its square at its grow-in size. Frame 20 in a 40 px
				// square is inset by 40/2 - 20/2 = 10. The +1 and -1 keep it inside the grid
				// lines.
				g.DrawImage(cellsBitmap[idx], new Rectangle(c.x + cellSize/2 - frame/2 + 1 + offx, 
				                                            c.y + cellSize/2 - frame/2 + 1 + offy, frame-1, frame-1), new Rectangle(0, 0 ,cellsBitmap[idx].Width, cellsBitmap[idx].Height), GraphicsUnit.Pixel);
			}
			
			// Each Draw advances an explosion one image through the six. Images are shown at half
			// size when the scale factor is 1 and are centred on the stored point.
			foreach(Explosion e in explosionList)
			{
				if(e.frame >= explosionBitmaps.Length)
				{
					e.frame++;
					continue;
				}
				
				int w = explosionBitmaps[e.frame].Width;
				
				if(ExplodeForm.GetInstance().GetScaleFactor() == 1)
				{
					w /= 2;
				}
				
				Color key = explosionBitmaps[e.frame].GetPixel(0,0);
				
				ImageAttributes attr = new ImageAttributes();
				
				attr.SetColorKey(key, key);
					
				g.DrawImage(explosionBitmaps[e.frame], new Rectangle(e.x - w/2, e.y - w/2, w, w),
				            0, 0, explosionBitmaps[e.frame].Width, explosionBitmaps[e.frame].Height,
				            GraphicsUnit.Pixel, attr);
				attr.Dispose();
				e.frame++;
			}
			
			// An explosion is dropped once its sixth image has been drawn.
			for(int i=0; i<explosionList.Count; i++)
			{
				if(explosionList[i].frame > 5)
					explosionList.Remove(explosionList[i]);
			}
			
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			
			// Portrait shows one line above the grid. Landscape shows two lines in the area left
			// of the grid.
			if(mWidth < mHeight)
			{
				string str = "Lev: " + ExplodeForm.GetInstance().GetLevel().ToString() + 
				                ", Score: " + ExplodeForm.GetInstance().GetScore().ToString();
				
				g.DrawString(str, gameFont, Brushes.Black, new Rectangle(0, mYOff - (25 * ExplodeForm.GetInstance().GetScaleFactor()), mWidth, 60), format);
			}
			else
			{
				string str = "Level: " + ExplodeForm.GetInstance().GetLevel().ToString() + 
				                "\nScore: " + ExplodeForm.GetInstance().GetScore().ToString();
				
				g.DrawString(str, gameFont, Brushes.Black, new Rectangle(0, 40 + mYOff, mWidth - mXOff, 130), format);
			}
			
			format.Dispose();
			
			if(explosionTime > 0)
				explosionTime--;
			
			// Undoes the shake shift so the layout does not drift.
			mXOff -= offx;
			mYOff -= offy;
		}
	}
}
