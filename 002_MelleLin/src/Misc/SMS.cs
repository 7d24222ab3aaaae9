/*
 * Offers an SMS send call whose shown body returns false for every input and sends nothing.
 */
using System; 
namespace MelleLin.Misc
{
	public static class SMS
	{
		static SMS()
		{
			try
			{
			}
			catch (Exception ex) 
			{
				Logger.Write(ex);
			}
		}
		
		public static bool SendUnicodeSMSMessage(string PhoneNumber, string Text, int Validity, bool NeedReport, string PictName)
		{
			return false;
		}
	}
}
