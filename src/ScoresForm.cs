using System;
using System.Windows.Forms;

namespace ExplodeIt
{
	/// <summary>
	/// The Best scores screen: the record that ExplodeForm.SaveScore keeps in the registry.
	/// </summary>
	class ScoresForm : System.Windows.Forms.Form
	{
		public ScoresForm()
		{
			this.Text = "Best scores";
			
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.Text = "No record yet.";
			try
			{
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\SellaVex\\EI1");
				int level = (int)key.GetValue("Level");
				int scores = (int)key.GetValue("Scores");
				key.Close();
				label.Text = "Level " + level + ", Scores: " + scores;
			}
			catch (Exception)
			{
			}
			this.Controls.Add(label);
		}
	}
}
