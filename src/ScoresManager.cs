/*
 * Declares a score holder whose Save, Load and constructor are empty.
 */
namespace ExplodeIt
{
	class ScoresManager
	{
		private int mScore;
		
		public void Save()
		{
		}
		
		public void Load()
		{
		}
		
		public ScoresManager()
		{
		}
	}
}
