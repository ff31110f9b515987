using System;

namespace MarkITNow
{
	/// <summary>
	/// Program version and the trial/registration state shared by the forms.
	/// </summary>
	public class Version
	{
		public delegate void RegistrationChanged(bool bReg);
		public static event RegistrationChanged RegChanged;

		public static string _version = "2.0";
		// The version as an integer, one digit a part: 20 is "2.0".
		public static int iVersion = 20;

		// Windows file-time counts of the first start and of the last start.
		public static long install = 0;
		public static long lastAccess = 0;
		public static int registerVar = 0;
		public static int daysLeft = 0;
		public static bool bRegistered = false;

		/// <summary>
		/// Dotted text of an integer version, e.g. 21 gives "2.1".
		/// </summary>
		public static string ToVersion(int version)
		{
			return string.Join(".", Array.ConvertAll(version.ToString().ToCharArray(), c => c.ToString()));
		}

		public static bool CanRun()
		{
			return bRegistered || daysLeft > 0;
		}

		/// <summary>
		/// Registered is a non-zero multiple of 87, the value Form1.Version_RegChanged stores.
		/// </summary>
		public static void CheckIfRegisted()
		{
			bRegistered = registerVar != 0 && registerVar % 87 == 0;
			if (RegChanged != null)
				RegChanged(bRegistered);
		}
	}
}
