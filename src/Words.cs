/*
 * Maps one row of a word table, with word as its primary key. The property order matches the
 * column positions that dbAccess reads by index, from word at 0 to errorcount at 10.
 */
using SimpleSQL;
using UnityEngine;

public class Words{
	public Words(){}
	[PrimaryKey]
	public string word{
		get;
		set;
	}

	public int star{
		get;
		set;
	}
	
	public int groups{
		get;
		set;
	}
	
	public string pron1{
		get;
		set;
	}
	
	public string def{
		get;
		set;
	}
	
	public string audio1{
		get;
		set;
	}
	
	public string pron2{
		get;
		set;
	}
	
	public string audio2{
		get;
		set;
	}
	
	public int remember{
		get;
		set;
	}
	
	public int error{
		get;
		set;
	}
	
	public int errorcount{
		get;
		set;
	}
}
