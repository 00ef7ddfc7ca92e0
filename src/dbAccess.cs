/*
 * Reads and writes the game's SQLite vocabulary databases. Each public read or write method opens
 * the named file through OpenDB, builds and runs one command, gathers any results and then calls
 * CloseDB. The connection, command and reader live in shared fields, so calls must not overlap.
 * Word rows come back as Words objects filled by column position, while the other reads return the
 * last matching row as a string array. BasicQuery, CreateTable, the InsertInto family and
 * SingleSelectWhere expect a connection that OpenDB has already opened, and they leave it open.
 */
using UnityEngine;
using System.Collections;
using Mono.Data.SqliteClient;
using System.Data;
using System;
using System.IO;
using SimpleSQL;
using System.Collections.Generic;

public class dbAccess : MonoBehaviour {


	/// <summary>
	/// Shared per-call state: OpenDB and each command set these fields, and CloseDB clears them to
	/// null.
	/// </summary>
	private string connection;
	private IDbConnection dbcon;
	private IDbCommand dbcmd;
	private IDataReader reader;

	/// <summary>
	/// Returns the first selected column of every row as a string, in the order SQLite returns the
	/// rows. An empty table gives an empty list.
	/// </summary>
	public List<string> ReadFieldElement(string dbName,string tableName,string ele){
		
		OpenDB (dbName);
		string selectTableCommand = " SELECT " + ele + " FROM " + tableName + "";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = selectTableCommand;
		reader = dbcmd.ExecuteReader ();
		List<string> list = new List<string>();
		while(reader.Read()){
			list.Add(reader.GetString(0));
		}
		CloseDB ();
		return list;
	}

	/// <summary>
	/// Removes the rows whose word column equals primeKey. The key is bound as a parameter, so it
	/// needs no quoting.
	/// </summary>
	public void DeleteDataRow(string dbName,string tableName,string primeKey){
		OpenDB (dbName);
		string deleteTableCommand = " DELETE  FROM " + tableName + " WHERE  word  = @primeKey";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = deleteTableCommand;
		AddParameter ("@primeKey", primeKey);
		reader = dbcmd.ExecuteReader ();
		CloseDB ();
	}
	
	/// <summary>
	/// Selects the rows where column groups equals level, with both spliced into the SQL, so level
	/// must be a valid literal such as 3. Each row is then rebuilt into a Words object. The table
	/// must have word first and the eleven columns in the same order as Words; a twelfth column
	/// only logs "error".
	/// </summary>
	public List<Words> AndroidReadDatabase(string dbName,string tableName,string groups,string level){
		OpenDB (dbName);

		string selectTableCommand = " SELECT *  FROM " + tableName + " WHERE " + groups + " = " + level + "";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = selectTableCommand;
		reader = dbcmd.ExecuteReader ();
		List<Words> words = new List<Words> ();
		while(reader.Read()){
			for(int i=0;i<reader.FieldCount;i++){
				
				switch(i){
				// Column 0 runs first for each row and adds the new object, so
				// words[words.Count-1] in the later cases always refers to this row.
				case 0:
					Words word = new Words();
					word.word = reader.GetString(i);
					words.Add(word);
					break;
				case 1:
					words[words.Count-1].star =  reader.GetInt32(i);
					break;
				case 2:
					words[words.Count-1].groups =  reader.GetInt32(i);
					break;
				case 3:
					words[words.Count-1].pron1 =  reader.GetString(i);
					break;
				case 4:
					words[words.Count-1].def =  reader.GetString(i);
					break;
				case 5:
					words[words.Count-1].audio1 =  reader.GetString(i);
					break;
				case 6:
					words[words.Count-1].pron2 =  reader.GetString(i);
					break;
				case 7:
					words[words.Count-1].audio2 =  reader.GetString(i);
					break;
				case 8:
					words[words.Count-1].remember =  reader.GetInt32(i);
					break;
				case 9:
					words[words.Count-1].error =  reader.GetInt32(i);
					break;
				case 10:
					words[words.Count-1].errorcount =  reader.GetInt32(i);
					break;
				default:
					Debug.Log("error");
					break;
					
				}
			}
			
		}
		
		CloseDB ();
		return words;
	}

	/// <summary>
	/// Runs the same query and column mapping as AndroidReadDatabase. A change to the table layout
	/// must be made in both methods.
	/// </summary>
	public List<Words> ReadErrorDatabase(string dbName,string tableName,string groups,string level){
		OpenDB (dbName);
		
		string selectTableCommand = " SELECT *  FROM " + tableName + " WHERE " + groups + " = " + level + "";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = selectTableCommand;
		reader = dbcmd.ExecuteReader ();
		List<Words> words = new List<Words> ();
		while(reader.Read()){
			for(int i=0;i<reader.FieldCount;i++){
				
				switch(i){
				case 0:
					Words word = new Words();
					word.word = reader.GetString(i);
					words.Add(word);
					break;
				case 1:
					words[words.Count-1].star =  reader.GetInt32(i);
					break;
				case 2:
					words[words.Count-1].groups =  reader.GetInt32(i);
					break;
				case 3:
					words[words.Count-1].pron1 =  reader.GetString(i);
					break;
				case 4:
					words[words.Count-1].def =  reader.GetString(i);
					break;
				case 5:
					words[words.Count-1].audio1 =  reader.GetString(i);
					break;
				case 6:
					words[words.Count-1].pron2 =  reader.GetString(i);
					break;
				case 7:
					words[words.Count-1].audio2 =  reader.GetString(i);
					break;
				case 8:
					words[words.Count-1].remember =  reader.GetInt32(i);
					break;
				case 9:
					words[words.Count-1].error =  reader.GetInt32(i);
					break;
				case 10:
					words[words.Count-1].errorcount =  reader.GetInt32(i);
					break;
				default:
					Debug.Log("error");
					break;
					
				}
			}
			
		}
		
		CloseDB ();
		return words;
	}

	/// <summary>
	/// Empties the table but keeps its definition. The table name is spliced into the SQL unquoted.
	/// </summary>
	public void DeleteTableData(string dbName,string tableName){
		OpenDB (dbName);
		string selectTableCommand = " DELETE  FROM " + tableName;
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = selectTableCommand;
		reader = dbcmd.ExecuteReader ();
		CloseDB ();
	}

	public List<Words> AndroidForgetWordRead(string dbName,string tableName,int index){
		OpenDB (dbName);
		
		// Reads one 20-row page, counted from 1. For example, index 1 gives LIMIT 0,20 and index 3
		// gives LIMIT 40,20.
		string selectTableCommand = " SELECT *  FROM " + tableName + " LIMIT " + (20*(index-1)).ToString() + ",20";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = selectTableCommand;
		reader = dbcmd.ExecuteReader ();
		List<Words> words = new List<Words> ();
		while(reader.Read()){
			for(int i=0;i<reader.FieldCount;i++){
				// This table has no star or groups columns, so positions shift by two relative to
				// AndroidReadDatabase: column 1 is pron1 and column 8 is errorcount.
				switch(i){
				case 0:
					Words word = new Words();
					word.word = reader.GetString(i);
					words.Add(word);
					break;
				case 1:
					words[words.Count-1].pron1 =  reader.GetString(i);
					break;
				case 2:
					words[words.Count-1].def =  reader.GetString(i);
					break;
				case 3:
					words[words.Count-1].audio1 =  reader.GetString(i);
					break;
				case 4:
					words[words.Count-1].pron2 =  reader.GetString(i);
					break;
				case 5:
					words[words.Count-1].audio2 =  reader.GetString(i);
					break;
				case 6:
					words[words.Count-1].remember =  reader.GetInt32(i);
					break;
				case 7:
					words[words.Count-1].error =  reader.GetInt32(i);
					break;
				case 8:
					words[words.Count-1].errorcount =  reader.GetInt32(i);
					break;
				default:
					Debug.Log("error");
					break;
					
				}

			}
			// After each row is read, fixed values replace what came from the table: star, groups,
			// error and errorcount become 0 and remember becomes 2. The stored values in columns 6
			// to 8 therefore never reach the caller.
			words[words.Count-1].star =  0;
			words[words.Count-1].groups =  0;
			words[words.Count-1].remember =  2;
			words[words.Count-1].error =  0;
			words[words.Count-1].errorcount =  0;
			
		}
		
		CloseDB ();
		return words;
	}

	/// <summary>
	/// The array is sized by the number of selected columns and overwritten for each row, so it
	/// ends up holding the last matching row. With no match, every entry stays null. whereEleValue
	/// is spliced into the SQL, so text values need their own quotes.
	/// </summary>
	public string[] ReadTableElement (string dbName,string tableName,string selectEle, string whereEle, string whereEleValue) {
		OpenDB (dbName);
		
		string selectTableCommand = " SELECT " + selectEle + " FROM " + tableName + " WHERE " + whereEle + " = " + whereEleValue;
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = selectTableCommand;
		reader = dbcmd.ExecuteReader ();
		String[] values = new String[reader.FieldCount];
		while(reader.Read()){
			for(int i=0;i<reader.FieldCount;i++){
				values[i] = reader.GetString(i);
			}
		}
		CloseDB ();
		return values;
	}

	
	/// <summary>
	/// Keeps the same last-row behaviour as ReadTableElement, but the match value is bound as a
	/// parameter and needs no quoting.
	/// </summary>
	public string[] ReadErrorCountElement (string dbName,string tableName,string selectEle, string whereEle, string whereEleValue) {
		OpenDB (dbName);
		
		string selectTableCommand = " SELECT " + selectEle + " FROM " + tableName + " WHERE " + whereEle + " = @whereEleValue";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = selectTableCommand;
		AddParameter ("@whereEleValue", whereEleValue);
		reader = dbcmd.ExecuteReader ();
		String[] values = new String[reader.FieldCount];
		while(reader.Read()){
			for(int i=0;i<reader.FieldCount;i++){
				values[i] = reader.GetString(i);
			}
		}
		CloseDB ();
		return values;
	}


	/// <summary>
	/// Sets one column on the rows whose primeKey column equals primeKeyValue. Both values are
	/// bound as parameters, and only the column and table names are spliced into the SQL.
	/// </summary>
	public void UpdateTableElement (string dbName,string tableName,string setEle, string setValue,string primeKey,string primeKeyValue) {
		// Apostrophes become backquotes before storing, so "don't" is saved as "don`t" and readers
		// see the backquote form.
		setValue = setValue.Replace ("'","`");
		OpenDB (dbName);
		string updateTableCommand = " UPDATE "+ tableName +" SET " + setEle + " = @setValue WHERE " + primeKey + " = @primeKeyValue";
		Debug.Log(updateTableCommand);
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = updateTableCommand;
		AddParameter ("@setValue", setValue);
		AddParameter ("@primeKeyValue", primeKeyValue);
		reader = dbcmd.ExecuteReader ();
		CloseDB ();
	}

	/// <summary>
	/// Unlike UpdateTableElement, setValue is spliced in as a raw SQL expression, so it can be a
	/// number such as 3 or an expression that refers to columns. Only the key value is bound.
	/// </summary>
	public void UpdateErrorElement (string dbName,string tableName,string setEle, string setValue,string primeKey,string primeKeyValue) {
		OpenDB (dbName);
		string updateTableCommand = " UPDATE "+ tableName +" SET " + setEle + " = " + setValue + " WHERE " + primeKey + " = @primeKeyValue";
		Debug.Log(updateTableCommand);
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = updateTableCommand;
		AddParameter ("@primeKeyValue", primeKeyValue);
		reader = dbcmd.ExecuteReader ();
		CloseDB ();
	}

	/// <summary>
	/// Returns the last row whose level column equals level, with every column as a string in table
	/// order. With no match, every entry stays null.
	/// </summary>
	public string[] ReadItemData(string dbName,string tableName,string level){
		OpenDB (dbName);
		string selectTableCommand = " SELECT  *  FROM " + tableName + " WHERE  level  = " + level + "";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = selectTableCommand;
		reader = dbcmd.ExecuteReader ();
		String[] values = new String[reader.FieldCount];
		while(reader.Read()){
			for(int i=0;i<reader.FieldCount;i++){
				values[i] = reader.GetString(i);
			}
		}
		CloseDB ();
		return values;
	}

	/// <summary>
	/// Opens the current book's file, named by the PlayerPrefs key vocabulary_book with CET4 as the
	/// default, for example CET4.db. It then returns the PreSystemTime row tagged 'previous'.
	/// </summary>
	public string[] ReadPreSystemTimeData(){
		OpenDB (PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db");
		string selectTableCommand = " SELECT  *  FROM  PreSystemTime  WHERE  time  = 'previous'";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = selectTableCommand;
		reader = dbcmd.ExecuteReader ();
		String[] values = new String[reader.FieldCount];
		while(reader.Read()){
			for(int i=0;i<reader.FieldCount;i++){
				values[i] = reader.GetString(i);
			}
		}
		CloseDB ();
		return values;
	}

	/// <summary>
	/// Writes year, month and day into the 'previous' row. The arguments are spliced in as
	/// literals, so each must be a number or a quoted string.
	/// </summary>
	public void UpdatePreTime(string year,string month,string day){
		OpenDB (PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db");
		string updateTableCommand = " UPDATE  PreSystemTime  SET  year  = " + year + " ,month  = " + month + " ,day  = " + day + " WHERE  time  = 'previous'";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = updateTableCommand;
		reader = dbcmd.ExecuteReader ();
		CloseDB ();
	}

	/// <summary>
	/// dbName names both the file and the table inside it: CET4 updates table CET4 in CET4.db. Only
	/// remember changes, for the rows matching word.
	/// </summary>
	public void UpdateDatabaseDb(string dbName, string word,int reValue){
		OpenDB (dbName + ".db");
		string updateTableCommand = " UPDATE " + dbName + " SET  remember  = " + reValue + " WHERE  word  = @word";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = updateTableCommand;
		AddParameter ("@word", word);
		reader = dbcmd.ExecuteReader ();
		CloseDB ();
	}

	/// <summary>
	/// Writes four item counts for one level into the current book's file. Every value is spliced
	/// into the SQL, so each must be a valid literal.
	/// </summary>
	public void UpdateItemDatabase(string tableName, string level, string health, string pass, string bomb, string motionless){
		OpenDB (PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db");
		string updateTableCommand = " UPDATE " + tableName + " SET  health  = " + health + " ,pass  = " + pass + " ,bomb  = " + bomb + " ,motionless  = " + motionless + " WHERE  level  = " + level;
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = updateTableCommand;
		reader = dbcmd.ExecuteReader ();
		CloseDB ();
	}

	/// <summary>
	/// On first use of a name, the database is copied out of the Android package assets into
	/// persistentDataPath, since SQLite needs a real file. Later calls reuse that copy, so changes
	/// persist across runs. An empty file, left by a failed load, is no copy and is loaded again.
	/// </summary>
	public void OpenDB(string dbName){

		string filepath = Application.persistentDataPath + "/" + dbName;  
		if(!File.Exists(filepath) || new FileInfo(filepath).Length == 0){  

			// A jar:file URL with !/assets/ addresses a file inside the Android package, which the
			// File API cannot open directly.
			WWW www = new WWW ("jar:file://" + Application.dataPath + "!/assets/" + dbName);  
			// Blocks the calling thread until the load completes, so the bytes are complete before
			// they are written.
			while(!www.isDone) { } 

			File.WriteAllBytes(filepath, www.bytes);  
			www.Dispose();
			
		}  
		// Each call creates and opens a new connection in dbcon, so every OpenDB must be followed
		// by CloseDB before the next one.
		connection = "URI=file:" + filepath;  
		dbcon = new SqliteConnection (connection); // open
		dbcon.Open ();
	}
	
	/// <summary>
	/// Closes the reader, command and connection in that order and sets each to null. The reader
	/// must have been set by ExecuteReader, which is why the write methods also run through
	/// ExecuteReader.
	/// </summary>
	public void CloseDB () {
		reader.Close (); reader = null;
		dbcmd.Dispose (); dbcmd = null;
		//sqlite
		dbcon.Close (); dbcon = null;
	}
	
	/// <summary>
	/// Appends a row in the positional order word, pron1, def, audio1, pron2, audio2, remember,
	/// error, errorcount. These are the nine columns that AndroidForgetWordRead reads.
	/// </summary>
	public void InsertForgetWord(string tableName,string word ,string pron1,string def,string audio1,string pron2,string audio2,int remember,int error , int errorcount){
		// Apostrophes in both pronunciations become backquotes, the same rule UpdateTableElement
		// applies to setValue.
		pron1 = pron1.Replace ("'","`");
		pron2 = pron2.Replace ("'","`");
		OpenDB (PlayerPrefs.GetString("vocabulary_book", "CET4") + ".db");  
		string insertTableCommand = "INSERT INTO '" + tableName + "' VALUES (@word,@pron1,@def,@audio1,@pron2,@audio2,@remember,@error,@errorcount);";
		dbcmd = dbcon.CreateCommand ();
		dbcmd.CommandText = insertTableCommand;
		AddParameter ("@word", word);
		AddParameter ("@pron1", pron1);
		AddParameter ("@def", def);
		AddParameter ("@audio1", audio1);
		AddParameter ("@pron2", pron2);
		AddParameter ("@audio2", audio2);
		// The counts are bound as strings, and SQLite's column affinity decides how they are
		// stored.
		AddParameter ("@remember", remember.ToString());
		AddParameter ("@error", error.ToString());
		AddParameter ("@errorcount", errorcount.ToString());
		reader = dbcmd.ExecuteReader ();
		CloseDB ();

	}

	/// <summary>
	/// Binds value to the named placeholder on the current dbcmd. It must run after CreateCommand
	/// and before ExecuteReader, because a fresh command starts with no parameters.
	/// </summary>
	private void AddParameter(string name, object value){
		IDbDataParameter parameter = dbcmd.CreateParameter ();
		parameter.ParameterName = name;
		parameter.Value = value;
		dbcmd.Parameters.Add (parameter);
	}
	
	/// <summary>
	/// Runs any SQL on the already open connection and hands back the live reader, which stays
	/// usable only until CloseDB.
	/// </summary>
	public IDataReader BasicQuery(string query) {
		
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = query;
		reader = dbcmd.ExecuteReader ();
		
		return reader;
	}
	
	/// <summary>
	/// Pairs col[i] with colType[i]. For example, col {word, star} and colType {TEXT, INTEGER} give
	/// CREATE TABLE name(word TEXT, star INTEGER), so colType needs at least as many entries as
	/// col. It returns false and logs the exception when the command fails, including when no
	/// connection is open.
	/// </summary>
	public bool CreateTable (string name, string[] col, string[] colType) {
		string query;
		query  = "CREATE TABLE " + name + "(" + col[0] + " " + colType[0];
		for (int i=1; i<col.Length; i++) {
			query += ", " + col[i] + " " + colType[i];
		}
		query += ")";
		try {
			dbcmd = dbcon.CreateCommand();
			dbcmd.CommandText = query;
			reader = dbcmd.ExecuteReader ();
		}
		catch (Exception e) {
			Debug.Log(e);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Returns 1 on success and 0 on any exception. The value is placed verbatim, so text needs its
	/// own quotes.
	/// </summary>
	public int InsertIntoSingle(string tableName, string colName, string value) {
		
		string query;
		query  = "INSERT INTO " + tableName + "(" + colName + ") " +
			"VALUES (" + value + ")";
		try {
			dbcmd = dbcon.CreateCommand();
			dbcmd.CommandText = query;
			reader = dbcmd.ExecuteReader ();
		}
		catch (Exception e) {
			Debug.Log(e);
			return 0;
		}
		return 1;
	}
	
	/// <summary>
	/// Pairs col[i] with values[i]. Both loops run to col.Length, so values needs at least that
	/// many entries, and any extra values are ignored.
	/// </summary>
	public int InsertIntoSpecific(string tableName, string[] col, string[] values) {
		string query;
		query  = "INSERT INTO " + tableName + "(" + col[0];
		
		for (int i=1; i<col.Length; i++) {
			query += ", " + col[i]; 
		}
		query += ") VALUES (" + values[0];
		for (int i=1; i<col.Length; i++) {
			query += ", " + values[i];
		}
		query += ")";
		Debug.Log (query);
		try {
			dbcmd = dbcon.CreateCommand();
			dbcmd.CommandText = query;
			reader = dbcmd.ExecuteReader ();
		}
		catch (Exception e) {
			Debug.Log(e);
			return 0;
		}
		return 1;
	}
	
	/// <summary>
	/// Fills every column in table order from values. With a single element the loop adds nothing,
	/// which gives VALUES (v0).
	/// </summary>
	public int InsertInto(string tableName, string[] values) {
		string query;
		query  = "INSERT INTO " + tableName + " VALUES (" + values[0];
		
		for (int i=1; i<values.Length; i++) {
			query += ", " + values[i];
		}
		query += ")";
		try {
			dbcmd = dbcon.CreateCommand();
			dbcmd.CommandText = query;
			reader = dbcmd.ExecuteReader ();
		}
		catch (Exception e) {
			Debug.Log(e);
			return 0;
		}
		return 1;
	}
	
	/// <summary>
	/// wPar is the operator joined between column and value without spaces: wCol word, wPar = and
	/// wValue 'a' give WHERE word='a'.
	/// </summary>
	public ArrayList SingleSelectWhere(string tableName, string itemToSelect, string wCol, string wPar, string wValue) {
		
		string query;
		query  = "SELECT " + itemToSelect + 
			" FROM " + tableName +
				" WHERE " + wCol + wPar + wValue;
		dbcmd = dbcon.CreateCommand();
		dbcmd.CommandText = query;
		reader = dbcmd.ExecuteReader ();
		String[] values = new String[reader.FieldCount];
		ArrayList output = new ArrayList();
		while(reader.Read()) {
			for(int i=0;i<reader.FieldCount; i++) {
				values[i] = reader.GetString(i);
			}
			// Clone gives each row its own array; adding values directly would make every entry
			// the same array holding the last row.
			output.Add(values.Clone());
		}
		return output;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
