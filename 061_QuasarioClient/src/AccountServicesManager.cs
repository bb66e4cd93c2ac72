/*
 * Keeps a list of registered account service checks and answers whether a named service is
 * allowed. A service is allowed when no checks are registered or when at least one check allows
 * it, so one check can grant access that others refuse. Registering the same check twice has no
 * effect. A static helper shows a modal message telling the user that a feature is unavailable.
 */
using System;
using Quasario.Designer.Interfaces;

namespace Quasario.Client
{
	/// <summary>
	/// Summary description for AccountServicesManager.
	/// </summary>
	public class AccountServicesManager
	{
		#region Public static attributes

		public const string SERVICE_4SIGHT = "4Sight";

		#endregion Public static attributes

		#region Member attributes

		/// <summary>
		/// Checks are consulted in the order they were registered.
		/// </summary>
		private System.Collections.Generic.List<ICheckAccountServices> m_serviceChecks = new System.Collections.Generic.List<ICheckAccountServices>();

		#endregion Member attributes

		#region Constructors

		internal AccountServicesManager()
		{
		}

		#endregion Constructors

		#region Public routines

		public void RegisterAccountServices(ICheckAccountServices serviceCheck)
		{
			// Contains uses default equality, so registering a check already in the list stores it
			// only once.
			if (!m_serviceChecks.Contains(serviceCheck))
			{
				m_serviceChecks.Add(serviceCheck);
			}
		}

		public void UnregisterAccountServices(ICheckAccountServices serviceCheck)
		{
			m_serviceChecks.Remove(serviceCheck);
		}

		public bool IsAllowed(AccountServiceTypes type)
		{
			// Passes the enum member's name as the service string to the string overload.
			return IsAllowed(type.ToString());
		}

		public bool IsAllowed(string service)
		{
			// Starting at true means an empty list allows every service; the loop stops at the
			// first check that allows, and ends false only when every registered check refuses.
			bool ret = true;
			foreach (ICheckAccountServices serviceCheck in this.m_serviceChecks)
			{
				if (serviceCheck.IsAllowed(service))
				{
					ret = true;
					break;
				}
				else
				{
					ret = false;
				}
			}
			return ret;
		}

		public static void ShowAccountServicesDeniedDialog(System.Windows.Forms.IWin32Window window)
		{
            System.Windows.Forms.MessageBox.Show(window,
                "This feature requires access to my.quasario.com. Go to Tools->Account Services\n" +
                "and register your controller at my.quasario.com. Once your controller is\n" +
                "registered, you will no longer receive this message and you'll be able to\n" +
                "access all of the my.quasario.com features.",
                "My.Quasario.com Registration Required",
                System.Windows.Forms.MessageBoxButtons.OK,
                System.Windows.Forms.MessageBoxIcon.Hand);
		}

		#endregion Public routines
	}
}
