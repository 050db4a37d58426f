/*
 * Wraps one client record, received as a string array, in named properties, each with a Display
 * label. The constructor first sets every property to an empty value and then fills the properties
 * by array position, so a null array yields an all-empty model with Registered false.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BRARANIX.LabCalc.Calculation.Tracker.ServerUI
{
    public class ClientModel
    {
        public ClientModel(string[] client)
        {
            ID = string.Empty;
            ApplicationName = string.Empty;
            ApplicationType = string.Empty;
            ServerSideID = string.Empty;
            Registered = false;
            InstanceName = string.Empty;
            IP = string.Empty;
            SessionSeed = string.Empty;
            Ssid = string.Empty;
            TestName = string.Empty;

            InitializeModel(client);
        }

        [Display(Name = "#")]
        public string ID { get; set; }

        [Display(Name = "IP")]
        public string IP { get; private set; }

        [Display(Name = "Application Name")]
        public string ApplicationName { get; private set; }

        [Display(Name = "Application Type")]
        public string ApplicationType { get; private set; }

        /// <summary>
        /// The server-side identifier carries the label "ID", while the ID property itself is
        /// labelled "#".
        /// </summary>
        [Display(Name = "ID")]
        public string ServerSideID { get; private set; }

        [Display(Name = "Registered")]
        public bool Registered { get; private set; }

        [Display(Name = "Instance Name")]
        public string InstanceName { get; private set; }

        [Display(Name = "Session seed")]
        public string SessionSeed { get; private set; }

        [Display(Name = "SSID")]
        public string Ssid { get; private set; }

        [Display(Name = "Test Name")]
        public string TestName { get; private set; }

        /// <summary>
        /// Maps by fixed position: 0 ID, 1 IP, 2 ApplicationName, 3 ApplicationType, 4
        /// ServerSideID, 5 Registered, 6 InstanceName, 7 SessionSeed, 8 Ssid, 9 TestName. A
        /// non-null array needs at least ten entries, and null elements become empty strings.
        /// </summary>
        private void InitializeModel(string[] client)
        {
            if (null == client)
            {
                return;
            }
            ID = client[0] ?? string.Empty;
            IP = client[1] ?? string.Empty;
            ApplicationName = client[2] ?? string.Empty;
            ApplicationType = client[3] ?? string.Empty;
            ServerSideID = client[4] ?? string.Empty;
            // Registered is true only when the entry equals bool's text "True" exactly, so "true",
            // "1" or null give false.
            Registered = (true.ToString() == client[5]) ? true : false;
            InstanceName = client[6] ?? string.Empty;
            SessionSeed = client[7] ?? string.Empty;
            Ssid = client[8] ?? string.Empty;
            TestName = client[9] ?? string.Empty;
        }
    }
}
