/*
 * Pairs a recorder id with its name.
 */
using System;

namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    public class RecorderName
    {
        public RecorderName()
        {
        }
        public Guid RecorderId { get; set; }
        public string Name { get; set; }
    }
}
