/*
 * Builds a plain form whose whole content is one label holding the game rules as fixed text, with
 * no input or state of its own.
 */
using System.Windows.Forms;

namespace ExplodeIt
{
	/// <summary>
	/// The How to play screen: the rules as BoardManager and ExplodeForm play them.
	/// </summary>
	class HowToPlay : System.Windows.Forms.Form
	{
		public HowToPlay()
		{
			this.Text = "How to play";
			
			Label label = new Label();
			// Docking to fill makes the label cover the form's client area and follow its size.
			label.Dock = DockStyle.Fill;
			// Each "\n\n" leaves a blank line between two rules.
			label.Text = "Tiles of four colours appear on the inner 7x7 board, faster at each level.\n\n" +
				"Tap a magnet of the outer ring to pull every tile of that row or column to that side.\n\n" +
				"Four or more touching tiles of one colour explode and score their number times the level.\n\n" +
				"Each explosion refills the time bar; when the bar overflows, the level rises.\n\n" +
				"The game ends when the bar runs out; tap then to start a new game.";
			this.Controls.Add(label);
		}
	}
}
