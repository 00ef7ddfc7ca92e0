/*
 * Row type for SimpleSQL with string columns, keyed by the time field.
 */
using SimpleSQL;

public class PreSystemTime {
	
	[PrimaryKeyAttribute]	
	public string time { get; set; }
	public string year { get; set; }
	public string month { get; set; }
	public string day { get; set; }
}
