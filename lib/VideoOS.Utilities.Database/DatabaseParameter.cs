/*
 * Wraps a SqlParameter so callers build parameters without touching SqlClient. Each constructor
 * picks the matching SqlParameter constructor. Every property then reads and writes the wrapped
 * parameter directly, so it holds all the state. The internal SqlParameter property exposes that
 * object inside this assembly.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace VideoOS.Utilities.Database
{
    /// <summary>
    /// A parameter of a <see cref="DatabaseCommand"/>: by name and value (its type taken from the
    /// value), or by name and SQL Server type (and size), the value set afterwards.
    /// </summary>
    public class DatabaseParameter : DbParameter
    {
        public DatabaseParameter()
        {
            SqlParameter = new SqlParameter();
        }

        /// <summary>
        /// SqlParameter infers SqlDbType and DbType from the value's CLR type; for example, a
        /// string gives NVarChar and a byte[] gives VarBinary.
        /// </summary>
        public DatabaseParameter(string parameterName, object value)
        {
            SqlParameter = new SqlParameter(parameterName, value);
        }

        public DatabaseParameter(string parameterName, SqlDbType dbType)
        {
            SqlParameter = new SqlParameter(parameterName, dbType);
        }

        /// <summary>
        /// Size limits the value's length; -1 with VarBinary or NVarChar means MAX, as the key
        /// storage uses for its value column.
        /// </summary>
        public DatabaseParameter(string parameterName, SqlDbType dbType, int size)
        {
            SqlParameter = new SqlParameter(parameterName, dbType, size);
        }

        internal SqlParameter SqlParameter { get; }

        /// <summary>
        /// SqlDbType and DbType are two views of one type on the wrapped parameter, so setting
        /// either one changes what the other returns.
        /// </summary>
        public SqlDbType SqlDbType
        {
            get { return SqlParameter.SqlDbType; }
            set { SqlParameter.SqlDbType = value; }
        }

        /// <summary>
        /// The SQL Server type name of a table-valued (Structured) parameter.
        /// </summary>
        public string TypeName
        {
            get { return SqlParameter.TypeName; }
            set { SqlParameter.TypeName = value; }
        }

        public override DbType DbType
        {
            get { return SqlParameter.DbType; }
            set { SqlParameter.DbType = value; }
        }

        public override ParameterDirection Direction
        {
            get { return SqlParameter.Direction; }
            set { SqlParameter.Direction = value; }
        }

        public override bool IsNullable
        {
            get { return SqlParameter.IsNullable; }
            set { SqlParameter.IsNullable = value; }
        }

        public override string ParameterName
        {
            get { return SqlParameter.ParameterName; }
            set { SqlParameter.ParameterName = value; }
        }

        public override int Size
        {
            get { return SqlParameter.Size; }
            set { SqlParameter.Size = value; }
        }

        public override string SourceColumn
        {
            get { return SqlParameter.SourceColumn; }
            set { SqlParameter.SourceColumn = value; }
        }

        public override bool SourceColumnNullMapping
        {
            get { return SqlParameter.SourceColumnNullMapping; }
            set { SqlParameter.SourceColumnNullMapping = value; }
        }

        /// <summary>
        /// Setting Value after a typed constructor keeps the chosen type; after the value
        /// constructor, the type stays as inferred unless it is reset or set explicitly.
        /// </summary>
        public override object Value
        {
            get { return SqlParameter.Value; }
            set { SqlParameter.Value = value; }
        }

        /// <summary>
        /// Clears an explicitly set type so it is inferred from Value again.
        /// </summary>
        public override void ResetDbType() => SqlParameter.ResetDbType();
    }
}
