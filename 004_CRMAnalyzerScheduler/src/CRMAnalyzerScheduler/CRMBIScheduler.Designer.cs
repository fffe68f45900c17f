using System;
using System.Diagnostics;
using System.ComponentModel;
using System.ServiceProcess;
using Microsoft.AnalysisServices;
using System.IO;
using System.Configuration;
using System.Xml;

namespace CRMAnalyzerScheduler
{
    /// <summary>
    /// CRM BI Scheduler
    /// </summary>
    public class CRMBIScheduler : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Private members
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Public members.
        /// BI scheduler service, scheduled to process and run daily
        /// </summary>
        public string Executable;
        public System.Timers.Timer scheduleTimer;

        /// <summary>
        /// Dispose the services.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the service properties
        /// </summary>
        private void InitializeComponent()
        {
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
            this.ServiceName = "MS CRM Analytics Service";
        }

        public string Text = "";
        /// <summary>
        /// Constructors
        /// </summary>
        public CRMBIScheduler()
        {
            InitializeComponent();
            scheduleTimer = new System.Timers.Timer();
            scheduleTimer.Interval = 60000;
            scheduleTimer.Elapsed += new System.Timers.ElapsedEventHandler(scheduleTimer_Tick);
        }

        /// <summary>
        /// OnStart
        /// This event is called when the service is started.
        /// </summary>
        /// <param name="args">Data passed by the start command.</param>
        protected override void OnStart(string[] args)
        {
            scheduleTimer.AutoReset = true;
            scheduleTimer.Enabled = true;
            Text = "***********************************************************************************" + "\r\n";
            Text += "Service Started " + "\r\n";

        }
 
        /// <summary>
        /// OnStop
        /// This method is called when the service is stopped.
        /// </summary>
        protected override void OnStop()
        {
            scheduleTimer.AutoReset = false;
            scheduleTimer.Enabled = false;
        }

        /// <summary>
        /// OnPause
        /// This method is called when the service is paused; no scheduled run starts until it continues.
        /// </summary>
        protected override void OnPause()
        {
            scheduleTimer.Enabled = false;
        }

        /// <summary>
        /// OnContinue
        /// This method is called when the service continues after a pause.
        /// </summary>
        protected override void OnContinue()
        {
            scheduleTimer.Enabled = true;
        }

        /// <summary>
        /// scheduleTimer_Tick
        /// scheduling BI related services.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scheduleTimer_Tick(object sender, System.EventArgs e)
        {

            DateTime schedulerTime = System.DateTime.Now;
            string schedHour = ConfigurationSettings.AppSettings["ProcessStartTime"].Substring(0, 2);
            string schedMinute = ConfigurationSettings.AppSettings["ProcessStartTime"].Substring(3, 2);
            Executable = ConfigurationSettings.AppSettings["SecurityExecutable"];
            // check the status of the scheduler process
            if (schedulerTime.Hour == int.Parse(schedHour) && schedulerTime.Minute == int.Parse(schedMinute))
            {
                XmlDocument maindoc = new XmlDocument();
                maindoc.Load(ConfigurationSettings.AppSettings["SecurityExecutable"] + ".config");
                System.Xml.XmlNode tn = maindoc.DocumentElement;
                string StrServerPath = "";
                string StrServerName = "";
                if (tn.ChildNodes[0].ChildNodes[1].Attributes["key"].Value == "AnalysisServer")
                {
                    StrServerPath = tn.ChildNodes[0].ChildNodes[1].Attributes["value"].Value;
                }
                if (tn.ChildNodes[0].ChildNodes[2].Attributes["key"].Value == "AnalysisServiceDatabaseName")
                {
                    StrServerName = tn.ChildNodes[0].ChildNodes[2].Attributes["value"].Value;
                }

                Server server = new Server();
                Database db = new Database();
                Text += "Started populating data from mining models into CRM database:" + DateTime.Now + "\r\n";
                Scheduler.CRMBIDataScheduling bidatascheduling = new Scheduler.CRMBIDataScheduling();
                // process forecast data
                try
                {
                    bidatascheduling.ScheduleCaseVolumeForecastDataIntoCRM();
                }
                catch
                {
                    Text += "Error populating case volume forecast data "+"\r\n";
                }
                try
                {
                    bidatascheduling.ScheduleServiceVolumeForecastDataIntoCRM();
                }
                catch
                {
                    Text += "Error populating service volume forecast data "+"\r\n";
                }
                try
                {
                    bidatascheduling.ScheduleSalesForeCastDataIntoCRM();
                }
                catch
                {
                    Text += "Error populating sales forecast data "+"\r\n";
                }

                Text += "Completed populating data from mining models into CRM database:" + DateTime.Now + "\r\n";
                try
                {
                    server.Connect("Provider=MSDMine.1;Data Source=" + StrServerPath + ";Integrated Security=SSPI;Initial Catalog=" + StrServerName);
                    db = server.Databases.GetByName(StrServerName);
                    Text += "Connected to Analysis Server:" + DateTime.Now + "\r\n";
                }
                catch
                {
                    Text += "Error connecting to Analysis Server "+"\r\n";
                }
                try
                {
                    db.Process();
                    Text += "Analysis service database processed: " + DateTime.Now + "\r\n";
                }
                catch
                {
                    Text += "Error processing analysis service database "+"\r\n";
                }
                try
                {
                    Process ps = Process.Start(Executable);
                    ps.WaitForExit();
                    // Security.exe exits with a failing code when it could not create the roles.
                    if (ps.ExitCode != 0)
                        throw new Exception("Security.exe exited with code " + ps.ExitCode);
                    Text += "Roles created in analysis service database: " + DateTime.Now + "\r\n";
                    Text += "Execution completed successsfully " + "\r\n";
                }
                catch
                {
                    Text += "Error creating roles"+"\r\n";
                }
                Text += "**************************************************************************************"+ "\r\n";

                //Write text content to log file:
                FileStream f = new FileStream(ConfigurationSettings.AppSettings["SecurityExecutable"].Substring(0, ConfigurationSettings.AppSettings["SecurityExecutable"].Length - (ConfigurationSettings.AppSettings["SecurityExecutable"].Length - ConfigurationSettings.AppSettings["SecurityExecutable"].LastIndexOf("\\"))) + "\\CRM Analyzer Scheduler.log", FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter w = new StreamWriter(f);
                w.BaseStream.Seek(0, SeekOrigin.End);
                w.WriteLine(Text);
                w.Flush();
                w.Close();
                Text = "";
            }
        }
    }
}
