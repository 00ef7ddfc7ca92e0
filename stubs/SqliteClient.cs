// Stand-in for Mono.Data.SqliteClient: a connection taking "URI=file:PATH", over Microsoft.Data.Sqlite.
namespace Mono.Data.SqliteClient
{
	public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
	{
		public SqliteConnection(string connectionString)
			: base("Data Source=" + connectionString.Substring(connectionString.IndexOf("file:") + 5) + ";Pooling=False")
		{
		}
	}
}
