namespace SECURITY
{
	using System;
	using System.Windows.Forms;

	public class Program
	{
		// Entry point: the Security form does the whole job in its Load event.
		[STAThread]
		static void Main()
		{
			Application.Run(new Security());
		}
	}
}
