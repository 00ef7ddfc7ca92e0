/*
 * Holds a word together with a count of errors recorded against it.
 */
using UnityEngine;

public class StudyWordError  {
	public StudyWordError () {}

	public string word{
		get;
		set;
	}
	
	public int errorCount{
		get;
		set;
	}
}
