/*
 * Row type that SimpleSQL maps to the ITEM table, keyed by level. GameEvent.ReadItemData reads it.
 */
using SimpleSQL;

public class ITEM 
{
	[PrimaryKeyAttribute]
	public int level { get; set; }
	public int health { get; set; }
	public int pass { get; set; }
	public int bomb { get; set; }
	public int motionless { get; set; }
	public int highscore { get; set; }
	public string levellock { get; set; }
}
