/*
 * A word-book row for SimpleSQL, keyed by word, with pron1, def, audio1, pron2 and audio2 as text.
 */
using SimpleSQL;

public class ForgetWord
{
	[PrimaryKey]
	public string word { get; set; }
	public string pron1 { get; set; }
	public string def { get; set; }
	public string audio1 { get; set; }
	public string pron2 { get; set; }
	public string audio2 { get; set; }
}
