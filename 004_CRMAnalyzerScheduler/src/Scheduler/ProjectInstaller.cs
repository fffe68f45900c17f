/*
 * Registers, through the RunInstaller attribute, the installers built in InitializeComponent,
 * which install the service to start automatically under the LocalSystem account.
 */
using System.Configuration.Install;
using System.ComponentModel;


namespace Scheduler
{
    [System.ComponentModel.RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        public ProjectInstaller()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        private void serviceProcessInstaller1_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
        }
    }
}
