using System;
using System.Data;

namespace VideoOS.Common.Integration.Configuration
{
    /// <summary>
    /// The configuration a server caches from the management server (ConfigurationDataset.xml): recorders,
    /// their recording and archive storages and the registered services. Typed tables in the plain form the callers read.
    /// </summary>
    public class ConfigurationDataSet : DataSet
    {
        public ConfigurationDataSet()
        {
            DataSetName = "ConfigurationDataSet";
            Recorder = new RecorderDataTable();
            RecordingStorage = new RecordingStorageDataTable();
            ArchiveStorage = new ArchiveStorageDataTable();
            RegisteredServer = new RegisteredServerDataTable();
            // DataSet XML reading and writing use table and column names as element names, so
            // renaming one changes the XML these tables read and write.
            Tables.AddRange(new DataTable[] { Recorder, RecordingStorage, ArchiveStorage, RegisteredServer });
        }

        public RecorderDataTable Recorder { get; }
        public RecordingStorageDataTable RecordingStorage { get; }
        public ArchiveStorageDataTable ArchiveStorage { get; }
        public RegisteredServerDataTable RegisteredServer { get; }

        public abstract class TypedTable<TRow> : DataTable where TRow : DataRow
        {
            protected TypedTable(string name, params DataColumn[] columns) : base(name)
            {
                Columns.AddRange(columns);
            }

            /// <summary>
            /// NewRow goes through NewRowFromBuilder, which each table overrides to build its own
            /// row type, so this cast holds. The row stays detached until AddRow.
            /// </summary>
            public TRow NewTypedRow() => (TRow)NewRow();
            public void AddRow(TRow row) => Rows.Add(row);
            /// <summary>
            /// Tells DataTable which row class it creates.
            /// </summary>
            protected override Type GetRowType() => typeof(TRow);
        }

        public class RecorderDataTable : TypedTable<RecorderRow>
        {
            public RecorderDataTable() : base("Recorder", new DataColumn("pkid", typeof(Guid)), new DataColumn("name", typeof(string))) { }
            /// <summary>
            /// Lets Clone and Copy produce this table type instead of a plain DataTable.
            /// </summary>
            protected override DataTable CreateInstance() => new RecorderDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new RecorderRow(builder);
        }

        public class RecorderRow : DataRow
        {
            internal RecorderRow(DataRowBuilder builder) : base(builder) { }
            /// <summary>
            /// Reading a Guid column that holds DBNull throws InvalidCastException, so set it
            /// before reading. This applies to every Guid property here.
            /// </summary>
            public Guid pkid { get => (Guid)this["pkid"]; set => this["pkid"] = value; }
            /// <summary>
            /// The as cast turns DBNull into null for every string property here.
            /// </summary>
            public string name { get => this["name"] as string; set => this["name"] = value; }
        }

        public class RecordingStorageDataTable : TypedTable<RecordingStorageRow>
        {
            public RecordingStorageDataTable() : base("RecordingStorage", new DataColumn("pkid", typeof(Guid)), new DataColumn("recorderid", typeof(Guid)), new DataColumn("path", typeof(string))) { }
            protected override DataTable CreateInstance() => new RecordingStorageDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new RecordingStorageRow(builder);
        }

        public class RecordingStorageRow : DataRow
        {
            internal RecordingStorageRow(DataRowBuilder builder) : base(builder) { }
            public Guid pkid { get => (Guid)this["pkid"]; set => this["pkid"] = value; }
            public Guid recorderid { get => (Guid)this["recorderid"]; set => this["recorderid"] = value; }
            public string path { get => this["path"] as string; set => this["path"] = value; }
        }

        public class ArchiveStorageDataTable : TypedTable<ArchiveStorageRow>
        {
            public ArchiveStorageDataTable() : base("ArchiveStorage", new DataColumn("pkid", typeof(Guid)), new DataColumn("path", typeof(string)), new DataColumn("folder", typeof(string))) { }
            protected override DataTable CreateInstance() => new ArchiveStorageDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ArchiveStorageRow(builder);
        }

        public class ArchiveStorageRow : DataRow
        {
            internal ArchiveStorageRow(DataRowBuilder builder) : base(builder) { }
            public Guid pkid { get => (Guid)this["pkid"]; set => this["pkid"] = value; }
            public string path { get => this["path"] as string; set => this["path"] = value; }
            public string folder { get => this["folder"] as string; set => this["folder"] = value; }
        }

        public class RegisteredServerDataTable : TypedTable<RegisteredServerRow>
        {
            /// <summary>
            /// Unlike the name column, type holds a Guid.
            /// </summary>
            public RegisteredServerDataTable() : base("RegisteredServer", new DataColumn("pkid", typeof(Guid)), new DataColumn("type", typeof(Guid)), new DataColumn("name", typeof(string)), new DataColumn("uri", typeof(string)), new DataColumn("customdata", typeof(string))) { }
            protected override DataTable CreateInstance() => new RegisteredServerDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new RegisteredServerRow(builder);
        }

        public class RegisteredServerRow : DataRow
        {
            internal RegisteredServerRow(DataRowBuilder builder) : base(builder) { }
            public Guid pkid { get => (Guid)this["pkid"]; set => this["pkid"] = value; }
            public Guid type { get => (Guid)this["type"]; set => this["type"] = value; }
            public string name { get => this["name"] as string; set => this["name"] = value; }
            public string uri { get => this["uri"] as string; set => this["uri"] = value; }
            public string customdata { get => this["customdata"] as string; set => this["customdata"] = value; }
        }
    }
}
