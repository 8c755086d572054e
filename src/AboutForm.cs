using System.Windows.Forms;

namespace ExplodeIt
{
	/// <summary>
	/// The About screen, also shown as the demo notice with the days left of the trial.
	/// </summary>
	class AboutForm : System.Windows.Forms.Form
	{
		public AboutForm()
		{
			this.Text = "About";
			
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.Text = "Explode IT!";
			ExpirationManager expirationManager = ExplodeForm.GetInstance().GetExpirationManager();
			if (expirationManager.IsDemoVersion() == true)
			{
				label.Text += "\n\nThis is the demo version.\nDays left of the trial: " + expirationManager.GetDaysLeft();
			}
			this.Controls.Add(label);
		}
	}
}
