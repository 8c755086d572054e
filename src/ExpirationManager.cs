using System;
using System.Windows.Forms;

namespace ExplodeIt
{
	/// <summary>
	/// The trial of the demo version: it runs for 30 days from the first run, whose date is kept
	/// in the game's registry key beside the record.
	/// </summary>
	public class ExpirationManager
	{
		private const int trialDays = 30;
		
		public bool IsDemoVersion()
		{
			// Nothing registers this build, so it is always the demo version.
			return true;
		}
		
		/// <summary>
		/// Days left of the trial; the first call on a new machine stores the date of the first run.
		/// </summary>
		public int GetDaysLeft()
		{
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\SellaVex\\EI1");
			object firstRun = key.GetValue("FirstRun");
			if (firstRun == null)
			{
				firstRun = DateTime.Now.Ticks.ToString();
				key.SetValue("FirstRun", firstRun);
			}
			key.Close();
			
			TimeSpan used = DateTime.Now - new DateTime(long.Parse((string)firstRun));
			return trialDays - (int)used.TotalDays;
		}
		
		public void CheckExpirationTime()
		{
			if (GetDaysLeft() <= 0)
			{
				MessageBox.Show("The trial period of Explode IT! has ended.", "Explode IT!");
				ExplodeForm.GetInstance().ExitGame();
			}
		}
	}
}
