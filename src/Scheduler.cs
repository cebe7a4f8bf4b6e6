/*
 * Runs a SQL script file against an ODBC data source on a background thread and writes its results
 * as text to an output file. run starts the worker thread, and Listen does the work: it opens the
 * output file, reads the script, connects, runs an optional begin script and opens a transaction.
 * It then splits the script into statements through analysisOfTheLine and seekSeparator, writing
 * each result set as fixed-width or delimited rows. Progress is shown through the ImageIndex of
 * one ListView row, always changed through MainForm.OnWindow. On any failure the message goes into
 * the output file and the connection is closed, so the final block shows the error icon instead of
 * committing.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms; 
using System.Collections;
using System.Data.Common;
using System.Data.Odbc;
using System.Threading;

namespace SqlTools
{
	/// <summary>
	/// Summary description for Scheduler.
	/// </summary>
	public class Scheduler
	{
		/// <summary>
		/// The values are used directly as the ImageIndex of the scheduled row in the list view.
		/// </summary>
		private enum typeIcon : int {

									disable = 0,
									enable = 1,
									error = 2,
									run = 3
								}
		

		#region Datamemebers
		
		public  string dsn;
		public  string uid;
		public  string pwd;
		public  string filescript;
		public  string outscript;
		public  string time;
		public  string beginScript;
		

		/// <summary>
		/// formatText and formatNumeric are the minimum fixed-width column sizes for text and for
		/// other columns.
		/// </summary>
		private  int formatText;
		private  int formatNumeric;
		private  string fixLength;
		private  string printHeaders;
		/// <summary>
		/// curTime holds the last time value that run accepted.
		/// </summary>
		private  string curTime ="";
		public  string prefix;
		private  string suffix;
		private  string separator;
		/// <summary>
		/// separatorRequest splits the script into statements when syntaxAnalysis is "1".
		/// </summary>
		private  string separatorRequest;
		private  string syntaxAnalysis;
		private  string TIL;

		/// <summary>
		/// currencySch is the worker thread running Listen; run starts it and stopThread aborts it.
		/// </summary>
		private Thread currencySch;
		private  ListView listViewP;
		private  int index;

		#endregion

		#region Constructors ant Destructors

		public Scheduler(string dsn,string uid, string pwd, string filescript,string outscript,string time
						,string beginScript,int formatText ,int formatNumeric ,string prefix ,string suffix ,
						string separator,	string fixLength,	string printHeaders, string separatorRequest,
						string syntaxAnalysis, string TIL)
		{
			
			this.dsn = dsn;
			this.uid = uid;
			this.pwd = pwd;
			this.filescript = filescript;
			this.outscript = outscript;
			this.formatText = formatText ;
			this.formatNumeric = formatNumeric ;
			this.prefix = prefix ;
			this.suffix = suffix ;
			this.separator  = separator ;
			this.fixLength = fixLength;
			this.printHeaders = printHeaders;
			this.time = time;
			this.beginScript = beginScript;
			this.separatorRequest = separatorRequest;
			this.syntaxAnalysis = syntaxAnalysis;
			this.TIL = TIL;
		}
		#endregion

		#region Methods
		public void run(string time, ref ListView listView, int i)
		{
		
			// A repeated call with the same time returns early, except for "-1". For example,
			// run("10:00") twice starts only once, while run("-1") twice reaches the thread check
			// both times.
			if(curTime == time & curTime != "-1")
			{
				return;
			}
			curTime = time;

			listViewP = listView;
			index = i;

			
			try
			{
				// On the first call currencySch is null, and the empty catch swallows that
				// exception, so a thread is started. A thread that is still alive blocks a new
				// start.
				if(currencySch.IsAlive)
				{
					return;
				}

			}
			catch{}
			currencySch = new Thread(new ThreadStart(this.Listen));
			currencySch.Start();
		}
		public void stop()
		{
			// The abort runs on its own thread, so the caller does not wait for it.
			new Thread( new ThreadStart( this.stopThread ) ).Start();
		}
		public void stopThread()
		{
		//Shimmy the listening thread on its way
			if ( currencySch != null )
			{
				currencySch.Abort();
				// Clearing the field lets the next run start a fresh thread.
				currencySch = null;
			}
		}
		private void Listen()
		{
			#region Local variables 
			bool reconnect = true;
			bool flagOpenConnect = true;

			int curOfIndex = 0;
			MainForm.OnWindow(listViewP, delegate
			{
				// The row's current icon is remembered so that a successful run can restore it.
				curOfIndex = listViewP.Items[index].ImageIndex;
				listViewP.Items[index].ImageIndex = (int)typeIcon.run;
			});

			OdbcConnection	myConnectionSql = null;
			OdbcCommand		myCommandSql = null;
			OdbcTransaction myTransaction = null;
			OdbcDataReader sqlReader = null;
			
			StreamWriter fileWriter = null;
			try{
			// The output file is overwritten on each run, using the system default encoding.
			fileWriter = new StreamWriter(this.outscript.Trim(), false, System.Text.Encoding.Default);
			}
			catch
			{
				MainForm.OnWindow(listViewP, delegate { MessageBox.Show("Error write file result"+  this.outscript.Trim(), "Scheduler"); });
				MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.error; });
				return;
			}

			StreamReader SqlFileScript;
			try{
			 SqlFileScript = new StreamReader(this.filescript.Trim(), System.Text.Encoding.Default);
			}
			catch(Exception ex)
			{
				try
				{
					myConnectionSql.Close();
				}
				catch{}
				fileWriter.WriteLine(ex.Message);
				fileWriter.Close();
				MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.error; });
				return;
			}


				#endregion
			if(SqlFileScript == null)
			{//Если не получается открыть
				fileWriter.WriteLine(this.filescript.Trim() + " not found ");
				MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.error; });
					fileWriter.Close();
					SqlFileScript.Close();
				return;
			}

			string tempCommandString;
				
			// The whole script is read into memory and the reader closed before connecting.
			tempCommandString = SqlFileScript.ReadToEnd();
			SqlFileScript.Close();
			try
			{
					
				
				#region Connect to DB
				MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.run; });
				

				if(myConnectionSql == null)
				{
					// The ODBC connection string is built from the password, user and DSN fields.
					string stringDBConnection = "pwd="+pwd+";UID="+uid+";DSN="+dsn;
					myConnectionSql = new OdbcConnection(stringDBConnection);
						
						try
						{
							
							myConnectionSql.Open();
							
						}
						catch(OdbcException ex1)
						{//если не получается открыть соединение

							fileWriter.WriteLine(ex1.Message);
							fileWriter.Close();    
							SqlFileScript.Close();
							
							MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.error; });

							return;

						}

						//Процесс выполнения BeginScript
						if(beginScript.Trim() != "")
						{
							myCommandSql = new OdbcCommand(beginScript,  myConnectionSql);
						
							try
							{
								myCommandSql.ExecuteNonQuery();			
							}
							catch(OdbcException ex1)
							{
								fileWriter.WriteLine(ex1.Message);
								fileWriter.Close();
								SqlFileScript.Close();
								MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.error; });
								// Closed, so the finally block shows the error and commits nothing.
								myConnectionSql.Close();
								return;
							}
						}
					}
				else if(myConnectionSql != null)
				{
					flagOpenConnect = false;
					if(myConnectionSql.State ==  System.Data.ConnectionState.Open)
					{
						if(reconnect == false)
						{
							myConnectionSql.Close();
							try
							{
								myConnectionSql.Open();
							}
							catch(OdbcException ex1)
							{
                            
								fileWriter.WriteLine(ex1.Message);
								fileWriter.Close();
								SqlFileScript.Close();
								MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.error; });
								return;
							}
						}
					}
					else if(myConnectionSql.State ==  System.Data.ConnectionState.Closed ) 
						{
							flagOpenConnect = true;
							string stringDBConnection = "pwd="+pwd+";UID="+uid+";DSN="+dsn;
							myConnectionSql = new OdbcConnection(stringDBConnection);

							try
							{
								myConnectionSql.Open();
							}
							catch(OdbcException ex1)
							{
                            
								fileWriter.WriteLine(ex1.Message);
								fileWriter.Close();
								SqlFileScript.Close();
								MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.error; });
								return;
							}
						}
					}


				// Runs the begin script unless the new connection above has run it already.
				if(beginScript.Trim() != "" && myCommandSql == null)
				{
					myCommandSql = new OdbcCommand(beginScript,  myConnectionSql);

					try
					{
					  myCommandSql.ExecuteNonQuery();			
					}
					catch(OdbcException ex1)
					{
							
						fileWriter.WriteLine(ex1.Message);
						fileWriter.Close();
						MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.error; });
						myConnectionSql.Close();
						return;
					}
				}
				#endregion
						
				// columnWidth holds one width per column of the current result set, found while
				// writing the header and reused for every fixed-width row.
				ArrayList columnWidth = new ArrayList();
				if(flagOpenConnect)
				{
					// The command carries the whole script for now; analysisOfTheLine replaces its
					// text with one statement per pass.
					myCommandSql = new OdbcCommand(tempCommandString, myConnectionSql);
				
					if(reconnect)
					{
						// TIL is parsed as Int32 and cast. For example, "4096" gives
						// IsolationLevel.ReadCommitted.
						myTransaction = myConnectionSql.BeginTransaction((System.Data.IsolationLevel)System. Convert.ToInt32(TIL));				
						myCommandSql.Transaction = myTransaction;
					}
				}
				else
				{
					myCommandSql.CommandText = tempCommandString;
				}

				// This copy is the unconsumed rest of the script. Each loop pass cuts the next
				// statement off it into CommandText, and the loop ends when it is empty.
				string tempCommandStringFordAnalysis = myCommandSql.CommandText;	
				while(analysisOfTheLine(ref tempCommandStringFordAnalysis, ref myCommandSql, sqlReader, syntaxAnalysis))
				{
					
					try
					{
						sqlReader = myCommandSql.ExecuteReader();
					}
					catch( Exception ex)
					{
						fileWriter.WriteLine(ex.Message);
						fileWriter.Close();
						
						MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.error; });
						try
						{
							// Rollback failures are swallowed. The connection is then closed, so
							// the final block shows the error icon and commits nothing.
							myTransaction.Rollback();
						}
						catch{}
						finally
						{
							if(myConnectionSql.State == System.Data.ConnectionState.Open)
							{
								myConnectionSql.Close();
								reconnect = false;
							}
							fileWriter.Close();
						}
						return;
					}
					try
					{
						do{
							// The header is written once per result set, before its first row, so
							// a result set with no rows gets no header.
							bool tempFieldName = true;
							int global_count = 0;
							while(sqlReader.Read())
							{
								string tempOutStr = "";
								int lenghtStr = 0;
								int tempLengthString = 0;

								
								if(tempFieldName == true)
								{
									// Each result set has its own columns, so its widths start afresh.
									columnWidth.Clear();
									for(int i = 0; i < sqlReader.FieldCount; i ++)
									{
										// A column counts as text when its type name is CHAR or
										// STRING or its value's runtime type name contains STRING.
										// A column name longer than the base width widens the
										// column; for example, formatText 10 with the name
										// "CustomerName" gives width 12.
										if(sqlReader.GetDataTypeName(i).ToUpper() == "CHAR" || sqlReader.GetDataTypeName(i).ToUpper() == "STRING" ||
											sqlReader.GetValue(i).GetType().FullName.ToUpper().IndexOf("STRING") != -1)
										{
											tempLengthString = formatText;
										}
										else
										{
											tempLengthString = formatNumeric;
										}
										if(sqlReader.GetName(i).Trim().Length > tempLengthString)
										{
											tempLengthString = sqlReader.GetName(i).Trim().Length;
										}
										columnWidth.Add(tempLengthString);
										try
										{
											// Substring throws when the name is shorter than the
											// width, and the catch pads it instead. For example,
											// "id" at width 10 becomes "id" plus 8 spaces.
											tempOutStr += " " + sqlReader.GetName(i).Trim().Substring(0,tempLengthString);
										}
										catch
										{
											tempOutStr += " " + sqlReader.GetName(i).PadRight(tempLengthString);
										}
										lenghtStr += tempLengthString + 1;
									}
									tempFieldName = false;
									fileWriter.WriteLine(tempOutStr);
									// Each column adds its width plus one separating space, so
									// widths 10 and 12 give a 23-dash underline.
									fileWriter.WriteLine("".PadRight(lenghtStr,'-'));

								}
							
								tempOutStr = "";
								
								for(int i = 0; i < sqlReader.FieldCount; i ++)
								{
									// With fixLength "1" each value is cut or padded to its column
									// width, and DBNull is written as "null".
									if(this.fixLength == "1")
									{
										// получаем ширину колонки из массива
										if(sqlReader.GetValue(i) == System.DBNull.Value)
										{
											try
											{
												tempOutStr += " " + "null".Substring(0,(int)columnWidth[i]);
											}
											catch
											{
												tempOutStr += " " + "null".PadRight((int)columnWidth[i]);
											}

										}
										else
										{
											try
											{
												tempOutStr += " " + sqlReader.GetValue(i).ToString().Substring(0,(int)columnWidth[i]);
											}
											catch
											{
												tempOutStr += " " + sqlReader.GetValue(i).ToString().PadRight((int)columnWidth[i]);
											}
										}
									}
									else
									{
										if(i< sqlReader.FieldCount-1)
										{
											// Delimited rows put prefix and suffix around each
											// trimmed value, with the separator only between
											// values. For example, prefix and suffix " and
											// separator , give "a","b".
											tempOutStr += this.prefix + sqlReader.GetValue(i).ToString().Trim() + this.suffix + this.separator;
										}
										else
										{
											tempOutStr += this.prefix + sqlReader.GetValue(i).ToString().Trim() + this.suffix;
										}
										
									}
								}
								global_count ++;
								fileWriter.WriteLine(tempOutStr);
							}
							// RecordsAffected is -1 for SELECT statements, so those report the
							// counted rows instead.
							if(sqlReader.RecordsAffected >= 0)
							{
								fileWriter.WriteLine(" Change,inserted,deleted records " +  sqlReader.RecordsAffected);
							}
							else
							{
								fileWriter.WriteLine("\tSelect records " + global_count);
							}
							
						}
						while(sqlReader.NextResult());
					}
					catch(OdbcException ex)
					{
						MainForm.OnWindow(listViewP, delegate { MessageBox.Show(ex.Message+" Database read error !"); });
						// As a failed statement: the error is written, the transaction rolled back
						// and the connection closed, so the finally block shows the error icon.
						fileWriter.WriteLine(ex.Message);
						try
						{
							myTransaction.Rollback();
						}
						catch{}
						myConnectionSql.Close();

						return;
					}
					finally
					{
						// The reader is closed after each statement before the next one runs.
						sqlReader.Close();
					}
				}
					

			}
			finally
			{
				try 
				{
					sqlReader.Close(); 
				}
				catch {}
				try 
				{
					fileWriter.Close(); 
				}
				catch {}

				if(myConnectionSql != null)
				{
					// Committing happens only here, and only when the connection is still open;
					// every failure path above closes the connection first.
					if(myConnectionSql.State == System.Data.ConnectionState.Open & myConnectionSql.State == System.Data.ConnectionState.Open)
					{
						MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = curOfIndex; });
						myTransaction.Commit();
					}
					else
					{
						MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = (int)typeIcon.error; });
					}
				}
				else
				{
					MainForm.OnWindow(listViewP, delegate { listViewP.Items[index].ImageIndex = curOfIndex; });
				}

				try 
				{
					myConnectionSql.Close(); 
				}
				catch{}
			}
		}
		/// <summary>
		/// Функция разделение строки на объекты запроса 
		/// </summary>
		/// <param name="tempCommandString"></param>
		/// <param name="myCommandSql"></param>
		/// <param name="sqlReader"></param>
		/// <param name="syntaxAnalysis"></param>
		/// <returns></returns>
		private bool analysisOfTheLine(ref string tempCommandString, 
										ref OdbcCommand myCommandSql, 
										OdbcDataReader sqlReader,
										string syntaxAnalysis
										)
										
		{
			
			if(syntaxAnalysis == "1")
			{//если с анализом
				// If the first unquoted separator is also the last occurrence, the rest of the
				// text runs as one command. For "a;b;" the first pass runs "a" and the second runs
				// "b;". No unquoted separator at all (-1) also runs the rest as one command.
				int tempIntLastSeparatorRequest = tempCommandString.LastIndexOf(separatorRequest);
				int intSeparatorRequest = seekSeparator(tempCommandString, separatorRequest);
				if(intSeparatorRequest == tempIntLastSeparatorRequest || intSeparatorRequest == -1)
				{
					if(tempCommandString == "")
					{
						return false;
					}
					myCommandSql.CommandText = tempCommandString;
					tempCommandString = "";
					return true;
				}
				else
				{
					// A reader still open on the command is closed before the command's text is
					// changed.
					if(sqlReader != null)
					{
						if(!sqlReader.IsClosed)
						{
							sqlReader.Close();
						}
					}

					// The statement is the text before the separator. The rest resumes one
					// character after the separator's start.
					myCommandSql.CommandText = tempCommandString.Substring(0, intSeparatorRequest);
					tempCommandString = tempCommandString.Substring(intSeparatorRequest+1);
					return true;
				}
			}
			else
			{//Если без анализа
				// Without analysis, CommandText already holds the whole script. The first call
				// returns true and empties the string, and the second returns false, so the script
				// runs once as a single command.
				if(tempCommandString == "")
				{
					return false;
				}
				tempCommandString = "";
				return true;
			}			
			
		}
		/// <summary>
		/// Finds the first separator that has an even number of double quotes before it, which
		/// means it is outside a quoted string. For the text `select "a;b"; x`, the first ';' has
		/// one quote before it and is skipped; the second has two and is returned.
		/// </summary>
		private int seekSeparator(string strSeek, string separator)
		{
			int posSeparator = 0;
			while(true)
			{
				//определяем количество
				posSeparator = strSeek.IndexOf(separator,posSeparator);
				if(posSeparator == -1)
				{
					break;
				}
				
				string[] arr = null;																						
                arr = strSeek.Substring(0,posSeparator+1).Split(new Char [] {'"'});
				
				if((arr.Length % 2) != 0)
				//определяем является к-во вхождений символа '"' кратным 2 
				{
					return posSeparator;
				}
				posSeparator ++;
				
			}
			return -1;
		}
		#endregion
	}

}
