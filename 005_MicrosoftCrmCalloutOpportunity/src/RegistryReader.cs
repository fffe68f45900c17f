namespace Microsoft.Crm.Callout.Opportunity
{
	using System;
	using Microsoft.Win32;

	public class RegistryReader
	{
		#region Constructors
		public RegistryReader()
		{
		}
		#endregion

		#region Public Methods
		public static string GetCrmWebServiceURL()
		{
			String strUrl = "";
			// ServerUrl is joined as is. A value ending in "/" gives a doubled slash before 2006.
			strUrl = PrivateGetCrmServerURL() + "/2006/CrmService.asmx";
			return strUrl;
		}

		public static string GetMetadataWebServiceURL()
		{
			String strUrl = "";
			strUrl = PrivateGetCrmServerURL() + "/2006/MetadataService.asmx";
			return strUrl;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Reads ServerUrl under HKLM\SOFTWARE\Microsoft\MSCRM. Callers append "/2006/...asmx" to
		/// the result directly. A missing key or value throws, so the caller can fall back.
		/// </summary>
		private static string PrivateGetCrmServerURL()
		{
			try
			{
				object objValue;
				RegistryKey rk = Registry.LocalMachine;
				// retrieve the 'target' Registry Key
				rk = rk.OpenSubKey("SOFTWARE\\Microsoft\\MSCRM");
				objValue = rk.GetValue("ServerUrl");
				rk.Close();
				return objValue.ToString();
			}
			catch(Exception)
			{
				throw;
			}
		}
		#endregion
	}
}
