// Stand-in for the Jet OLE DB provider: fills a DataTable from OleDbCommand's SQLite reader.
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
    }
}
