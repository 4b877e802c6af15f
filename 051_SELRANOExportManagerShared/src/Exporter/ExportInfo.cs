/*
 * Holds the description of one export: a name, a time range, the command time, camera names, two
 * flags and a free-text note. Instances come from the constructor or from CreateFromXml.
 * CreateFromXml reads them from an ExportJob root element whose Information child carries the
 * values as attributes and lists the cameras as Camera child elements. Apart from DirectoryInfo,
 * every property is backed by a field the constructor fills, and all of them can be set freely
 * afterwards.
 */
using VideoOS.Platform;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SELRANO.ExportManager.Shared.Exporter
{
    public class ExportInfo
    {
        private string _Name;
        private DateTime _StartDate;
        private DateTime _EndData;
        private DateTime _CommandDate;
        private bool _HasDeleteLocked;
        private bool _IsCalbevia = true;
        private string _ExportNote = string.Empty;

        private List<string> _CameraNames = new List<string>();
        /// <summary>
        /// Parameter order differs from field order: commandDate comes before startDate and
        /// endData, and CreateFromXml passes its values in that order.
        /// </summary>
        public ExportInfo(string name, DateTime commandDate, DateTime startDate, DateTime endData, List<string> cameraNames, bool hasDeleteLock, bool isCalbevia, string exportNote)
        {
            _Name = name;
            _StartDate = startDate;
            _EndData = endData;
            // The caller's list is kept by reference, so later changes to it show up in
            // CameraNames.
            _CameraNames = cameraNames;
            _CommandDate = commandDate;
            _HasDeleteLocked = hasDeleteLock;
            _IsCalbevia = isCalbevia;
            _ExportNote = exportNote;
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public DateTime StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }

        public DateTime EndData
        {
            get { return _EndData; }
            set { _EndData = value; }
        }


        public List<string> CameraNames
        {
            get { return _CameraNames; }
            set { _CameraNames = value; }
        }

        /// <summary>
        /// Neither the constructor nor CreateFromXml sets this; it stays null until a caller
        /// assigns it.
        /// </summary>
        public DirectoryInfo DirectoryInfo { get; set; }

        public DateTime CommandDate
        {
            get { return _CommandDate; }
            set { _CommandDate = value; }
        }
        public bool HasDeleteLocked
        {
            get { return _HasDeleteLocked; }
            set { _HasDeleteLocked = value; }
        }
        public bool IsCalbevia
        {
            get { return _IsCalbevia; }
            set { _IsCalbevia = value; }
        }

        public string ExportNote
        {
            get { return _ExportNote; }
            set { _ExportNote = value; }
        }

        /// <summary>
        /// Name, Start and End are required and throw when absent; CommandDate, HasDeleteLock and
        /// IsCalbevia fall back to now, false and true when missing or unparsable.
        /// </summary>
        public static ExportInfo CreateFromXml(XmlDocument doc)
        {
            string exportName = string.Empty;
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;
            DateTime commandDate = DateTime.Now;
            List<string> camNames = new List<string>();

            // A missing ExportJob or Information element makes the chained call throw
            // NullReferenceException. A missing Name attribute below does the same, because the
            // attribute indexer yields null.
            XmlNode info = doc.SelectSingleNode("ExportJob").SelectSingleNode("Information");
            exportName = info.Attributes["Name"].InnerText;

            // DateTime.Parse reads the text with the current culture and throws FormatException on
            // text it can't read; neither call is guarded.
            startDate = DateTime.Parse(info.Attributes["Start"].InnerText);
            endDate = DateTime.Parse(info.Attributes["End"].InnerText);
            try
            {
                if (info.Attributes["CommandDate"] != null)
                {
                    commandDate = DateTime.Parse(info.Attributes["CommandDate"].InnerText);
                }
            }
            catch (Exception)
            {
            }
            // Only direct Camera children of Information are read, in document order. A Camera
            // without a Name attribute throws outside any try and ends the whole parse.
            foreach (XmlNode camDoc in info.SelectNodes("Camera"))
            {
                camNames.Add(camDoc.Attributes["Name"].InnerText);
            }

            bool hasDeleteLock = false;
            try
            {
                // A missing attribute throws here and the catch keeps false. bool.Parse accepts
                // True or False in any letter case, so a value such as 1 also leaves false.
                hasDeleteLock = bool.Parse(info.Attributes["HasDeleteLock"].InnerText);
            }
            catch (Exception)
            {
            }

            bool isCalbevia = true;
            try
            {
                isCalbevia = bool.Parse(info.Attributes["IsCalbevia"].InnerText);
            }
            catch (Exception)
            {
            }
            string exportNote = string.Empty;

            if (info.Attributes["ExportNote"] != null)
            {
                exportNote = info.Attributes["ExportNote"].InnerText;
            }

            return new ExportInfo(exportName, commandDate, startDate, endDate, camNames, hasDeleteLock, isCalbevia, exportNote);
        }


    }
}
