/*
 * Backs the query editor, result list and table tree with SQL template inserts, record viewing,
 * printing and drag-and-drop, and runs a structure comparison of two ODBC data sources.
 * tsbtCompare_Click starts startCompare on the tCompare thread, or aborts it if it is running.
 * startCompare calls CompareDsn once per selected source. CompareDsn returns one row per column,
 * keyed by table and column. startCompare then looks up each source row in the destination table
 * and appends every difference to textBoxCR, routing all control changes through OnWindow. The
 * compare button's colour is the shared running flag: red while a compare runs, green when idle.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Net.Mail;
using System.Xml.XPath;
using Microsoft.Win32;

namespace SqlTools
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		private void toolStripMenuItem2_Click(object sender, System.EventArgs e)
		{
			if (tablesView.Nodes.Count==0)
				return;
			// Works only on a node at the fields level of the tree; an empty tree returns silently
			// before SelectedNode is read.
			if (tablesView.SelectedNode.Level!=(int)TreeDepthLevel.FieldsNodeLevel)
			{
				MessageBox.Show("Only for tables and views!");
				return;
			}
			// Inserts an update template for the selected table at the caret, keeping the text
			// before and after it.
			int startSelection=tbQuery.SelectionStart;
			if (tbQuery.SelectionStart==0)
				tbQuery.Text="\r\nupdate "+tablesView.SelectedNode.Text.Trim()+" set  where "+tbQuery.Text;
			else
				tbQuery.Text=tbQuery.Text.Substring(0,tbQuery.SelectionStart)+"\r\nupdate "+tablesView.SelectedNode.Text.Trim()+" set  where "+tbQuery.Text.Substring(tbQuery.SelectionStart);
			tbQuery.SelectionStart=startSelection+"update ".Length;
			// Brings the moved caret into view and repaints the editor at once rather than on the
			// next idle message.
			tbQuery.ScrollToCaret();
			tbQuery.Update();
		}

		private void toolStripMenuItem3_Click(object sender, System.EventArgs e)
		{
			if (tablesView.Nodes.Count==0)
				return;
			if (tablesView.SelectedNode.Level!=(int)TreeDepthLevel.FieldsNodeLevel)
			{
				MessageBox.Show("Only for tables and views!");
				return;
			}
			// Same as the update template: inserts a delete for the selected table at the caret.
			int startSelection=tbQuery.SelectionStart;
			if (tbQuery.SelectionStart==0)
				tbQuery.Text="\r\ndelete from "+tablesView.SelectedNode.Text.Trim()+" where "+tbQuery.Text;
			else
				tbQuery.Text=tbQuery.Text.Substring(0,tbQuery.SelectionStart)+"\r\ndelete from "+tablesView.SelectedNode.Text.Trim()+" where "+tbQuery.Text.Substring(tbQuery.SelectionStart);
			tbQuery.SelectionStart=startSelection+"delete from ".Length;
			tbQuery.ScrollToCaret();
			tbQuery.Update();
		}

		/// <summary>
		/// Inserts a select template at the caret. At position 0 the template comes first and the
		/// old text follows after a line break; elsewhere the line break comes first, so the
		/// template starts on its own line.
		/// </summary>
		private void tsbSelect_Click(object sender, System.EventArgs e)
		{
			int startSelection=tbQuery.SelectionStart;
			if (tbQuery.SelectionStart==0)
				tbQuery.Text="select * from  where "+Environment.NewLine+tbQuery.Text;
			else
				tbQuery.Text=tbQuery.Text.Substring(0,tbQuery.SelectionStart)+Environment.NewLine+"select * from where "+tbQuery.Text.Substring(tbQuery.SelectionStart);
			tbQuery.SelectionStart=startSelection+"select * from where ".Length+1;
			tbQuery.ScrollToCaret();
			tbQuery.Update();
		}

		/// <summary>
		/// Same placement rules as the select button, with an update template.
		/// </summary>
		private void toolStripButton14_Click(object sender, System.EventArgs e)
		{
			int startSelection=tbQuery.SelectionStart;
			if (tbQuery.SelectionStart==0)
				tbQuery.Text="update  set = where "+Environment.NewLine+tbQuery.Text;
			else
				tbQuery.Text=tbQuery.Text.Substring(0,tbQuery.SelectionStart)+Environment.NewLine+"update  set = where "+tbQuery.Text.Substring(tbQuery.SelectionStart);
			tbQuery.SelectionStart=startSelection+"update  set = where ".Length+1;
			tbQuery.ScrollToCaret();
			tbQuery.Update();
		}

		/// <summary>
		/// Same placement rules as the select button, with a delete template.
		/// </summary>
		private void toolStripButton15_Click(object sender, System.EventArgs e)
		{
			int startSelection=tbQuery.SelectionStart;
			if (tbQuery.SelectionStart==0)
				tbQuery.Text="delete from where "+Environment.NewLine+tbQuery.Text;
			else
				tbQuery.Text=tbQuery.Text.Substring(0,tbQuery.SelectionStart)+Environment.NewLine+"delete from where "+tbQuery.Text.Substring(tbQuery.SelectionStart);
			tbQuery.SelectionStart=startSelection+"delete from where ".Length+1;
			tbQuery.ScrollToCaret();
			tbQuery.Update();
		}

		/// <summary>
		/// Esc closes the header editor: tbHeader is hidden and listboxResult is enabled again and
		/// given focus.
		/// </summary>
		private void tbHeader_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Esc
			if (e.KeyChar==27)
			{
				listboxResult.Enabled=true;
				tbHeader.Visible=false;
				listboxResult.Focus();
			}
		}

		/// <summary>
		/// Leaving a tab undoes the header-edit state the same way Esc does, so the result list is
		/// not left disabled on another tab.
		/// </summary>
		private void tabControl1_Deselected(object sender, System.Windows.Forms.TabControlEventArgs e)
		{
			if (listboxResult.Enabled==false)
			{
				listboxResult.Enabled=true;
				tbHeader.Visible=false;
			}
		}

		/// <summary>
		/// Opens a BrowseFields viewer for the selected result line, unless the result was written
		/// to a file, several queries ran, or the line is blank or a status line.
		/// </summary>
		private void readSelectItems()
		{
			BrowseFields myForm;
			int wndHandle;

			// если результат через файл то BrowseField не активируем
			if (fixLength=="0")
				return;
			
			// если запросов несколько
			if (countSelect>1) 
			{
				MessageBox.Show("Only for single request");
				return;
			}

			// A window already titled "Viewing record" is destroyed first, so the old viewer does
			// not stay open next to the new one.
			wndHandle=Win32.FindWindow(null, "Viewing record");
			if (wndHandle != 0) 
			{
				Win32.DestroyWindow(wndHandle);
			}

			// No selected line means nothing to view.
			if (listboxResult.SelectedIndex==-1) return;
			// Если в строке только пробелы
			if (listboxResult.Items[listboxResult.SelectedIndex].ToString().Trim()=="") return;

			// если строка  ... records was.. not BrowseField
			if (listboxResult.Items[listboxResult.SelectedIndex].ToString().IndexOf("records was ")!=-1) return;
			// Lines containing "Trial Version," are skipped, like the record-count lines above.
			if (listboxResult.Items[listboxResult.SelectedIndex].ToString().IndexOf("Trial Version,")!=-1) return;

			// The viewer gets the line text, the shared Aresult and alBlobCount data, the line
			// index and the mail settings; it sets notOpen when it declines to open.
			myForm=new BrowseFields(listboxResult.Items[listboxResult.SelectedIndex].ToString(),Aresult,alBlobCount,listboxResult.SelectedIndex,SMTPServer,mailAddress);
			if (myForm.notOpen) 
			{
				return;
			}
			Point myPoint;
			Point rightCorner = Location;
			// Aligns the viewer's right edge with the main form's right edge at the same top.
			// Example: form at X=100 and 800 wide, viewer 300 wide, so the viewer goes to X=600.
			myPoint=new Point(rightCorner.X + Width-myForm.Width,Location.Y);
			myForm.StartPosition = FormStartPosition.Manual;
			myForm.Location=myPoint;
			myForm.Height=this.Height;	
			myForm.Show();
		}

		/// <summary>
		/// Ctrl+C reuses the copy menu handler with null arguments; Enter opens the record viewer.
		/// </summary>
		private void listboxResult_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// ctrl-C
			if (e.KeyChar==3)
				menuItem1_Click(null, null);
			// Enter
			if (e.KeyChar==13)
				readSelectItems();
		}

		/// <summary>
		/// Fills the list with ten sample lines, then sets the horizontal scroll range to the pixel
		/// width of the last line.
		/// </summary>
		private void DisplayHScroll()
		{
			int						i;
			listboxResult.IntegralHeight = true;  

			for (i=0;i<10;i++) 
			{
				listboxResult.Items.Add("Item  "+i.ToString()+" is a very large value that requires scroll bars");
			}    

			listboxResult.HorizontalScrollbar=true;

			System.Drawing.Graphics graphics;
			int iTotalWidth;
			graphics=listboxResult.CreateGraphics();
			// The width is measured with the list's own font and truncated to whole pixels,
			// because HorizontalExtent is an int.
			iTotalWidth=(int)(graphics.MeasureString(
				listboxResult.Items[listboxResult.Items.Count-1].ToString(),
				listboxResult.Font).Width);
			// The Graphics object from CreateGraphics holds a device context, so it is disposed as
			// soon as the measuring is done.
			graphics.Dispose();

			listboxResult.HorizontalExtent=iTotalWidth;
		}

		/// <summary>
		/// Shows the wait cursor over the tree while GetFlagActivation reports true for the hovered
		/// node's text.
		/// </summary>
		private void tablesView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
		{
			if (GetFlagActivation(e.Node.Text)==true) 
			{
				tablesView.UseWaitCursor=true;
			} 
			else 
			{
				tablesView.UseWaitCursor=false;
			}
		}

		/// <summary>
		/// Creates the CompareResult tab and its text box on the first call only; later calls just
		/// switch to it.
		/// </summary>
		private void addCompareResult()
		{
			if (compareResult==null) 
			{
				compareResult=new TabPage("CompareResult");

				tabControl1.TabPages.Add(compareResult);
				textBoxCR = new System.Windows.Forms.TextBox();
				textBoxCR.BackColor = System.Drawing.Color.White;
				textBoxCR.Dock = System.Windows.Forms.DockStyle.Fill;
				// Font name, size and style come from the FCCEdit* settings strings; Convert
				// throws if the size or style is not numeric.
				textBoxCR.Font = new System.Drawing.Font(FCCEditFont, (float)System.Convert.ToDouble(FCCEditSize), (System.Drawing.FontStyle)System.Convert.ToInt16(FCCEditStyle));
				// FCCEditColor is read as a Win32 colour integer.
				textBoxCR.ForeColor = System.Drawing.ColorTranslator.FromWin32(System.Convert.ToInt32(FCCEditColor));
				textBoxCR.Location = new System.Drawing.Point(0, 0);
				textBoxCR.Multiline = true;
				textBoxCR.Name = "textBoxCR";
				textBoxCR.ScrollBars = System.Windows.Forms.ScrollBars.Both;
				textBoxCR.Size = new System.Drawing.Size(664, 235);
				textBoxCR.TabIndex = 3;
				textBoxCR.Text = "";
				textBoxCR.WordWrap = false;
				compareResult.Controls.Add(textBoxCR);
				compareResult.ImeMode = System.Windows.Forms.ImeMode.NoControl;
				compareResult.Location = new System.Drawing.Point(4, 25);
				// The print, page setup and preview handlers find this tab by this name through
				// ContainsKey("compareResult").
				compareResult.Name = "compareResult";
				compareResult.Size = new System.Drawing.Size(664, 235);
				compareResult.TabIndex = 2;

			}
			tabControl1.SelectedTab=compareResult;

		}

		/// <summary>
		/// Aborts a running compare and waits at most two seconds for it; Join returns after that
		/// time whether or not the thread has ended.
		/// </summary>
		private void stopCompare()
		{
			if (tCompare==null) return;
			if (tCompare.IsAlive==true) 
			{
				tCompare.Abort();
				tCompare.Join(TimeSpan.FromSeconds(2));
			}
		}

		private void tsbtCompare_Click(object sender, System.EventArgs e)
		{
			// если не начат
			if (tCompare==null || tCompare.IsAlive==false) 
			{
				// создаем Compare Result если нету
				addCompareResult();
				// A new thread is made on each start; whether tCompare is alive decides which
				// branch the next click takes.
				tCompare=new Thread(startCompare);
				tCompare.Start();
			} 
			else 
			{
				// если начат
				try 
				{
					tCompare.Abort();
					// Clearing the field makes the next click start a fresh compare.
					tCompare=null;
				} 
				catch 
				{
				}
				// Restores the controls here because the aborted worker does not run its own
				// restore step.
				tscbThat.Enabled=true;
				tscbWithThan.Enabled=true;
				textBoxCR.Enabled=true;
				tsbtCompare.BackColor=Color.Green;
				MessageBox.Show("Break compare ...");
			}
		}

		/// <summary>
		/// Runs on the tCompare thread and writes to form controls through OnWindow. Every early
		/// exit re-enables both source combo boxes and sets the button back to green, which marks
		/// the compare as idle.
		/// </summary>
		private void startCompare()
		{
			// The combo boxes are locked before their selected items are read, so the sources
			// cannot change while the compare runs.
			OnWindow(this, delegate
			{
				// Статус тормозов : работает
				tsbtCompare.BackColor=Color.Red;
				textBoxCR.Text="";
				// нельзя менять ничего
				tscbThat.Enabled=false;
				tscbWithThan.Enabled=false;
			});

			// если не выбрано, не сравниваем
			if (tscbThat.SelectedIndex==-1 | tscbWithThan.SelectedIndex==-1) 
			{
				OnWindow(this, delegate
				{
					tscbThat.Enabled=true;
					tscbWithThan.Enabled=true;
				});
				OnWindow(this, delegate { MessageBox.Show("Chose a source"); });
				OnWindow(this, delegate { tsbtCompare.BackColor=Color.Green; });
				return;
			}
		
			DataTable dsnThat;
			DataTable dsnWithThan;
			OnWindow(this, delegate { stbMain.Text="read "+tscbThat.SelectedItem.ToString(); });
		
			// CompareDsn returns null when the connection fails or the login prompt is cancelled,
			// and an empty table when no column data could be read.
			dsnThat=CompareDsn(tscbThat.SelectedItem.ToString());
			// ошибка в чтении
			if (dsnThat==null) 
			{
				OnWindow(this, delegate { MessageBox.Show("Error connect to "+tscbThat.SelectedItem.ToString()); });
				OnWindow(this, delegate
				{
					tscbThat.Enabled=true;
					tscbWithThan.Enabled=true;
					stbMain.Text="Error";
					tsbtCompare.BackColor=Color.Green;
				});
				return;
			}
			// Не найдено таблиц - ошибка
			if (dsnThat.Rows.Count==0) 
			{
				OnWindow(this, delegate { MessageBox.Show("DSN "+tscbThat.SelectedItem.ToString()+" tables not found"); });
				OnWindow(this, delegate
				{
					tscbThat.Enabled=true;
					tscbWithThan.Enabled=true;
					stbMain.Text="Ok";
					tsbtCompare.BackColor=Color.Green;
				});
				return;
			}

			OnWindow(this, delegate { stbMain.Text="read "+tscbWithThan.SelectedItem.ToString(); });
			dsnWithThan=CompareDsn(tscbWithThan.SelectedItem.ToString());
			// ошибка чтения
			if (dsnWithThan==null) 
			{
				OnWindow(this, delegate { MessageBox.Show("Error connect to "+tscbWithThan.SelectedItem.ToString()); });
				OnWindow(this, delegate
				{
					tscbThat.Enabled=true;
					tscbWithThan.Enabled=true;
					stbMain.Text="Error";
					tsbtCompare.BackColor=Color.Green;
				});
				return;
			}
			// Не найдено таблиц - ошибка
			if (dsnWithThan.Rows.Count==0) 
			{
				OnWindow(this, delegate { MessageBox.Show("DSN "+tscbWithThan.SelectedItem.ToString()+" tables not found"); });
				OnWindow(this, delegate
				{
					tscbThat.Enabled=true;
					tscbWithThan.Enabled=true;
					stbMain.Text="Ok";
					tsbtCompare.BackColor=Color.Green;
				});
				return;
			}
			
		
			// Выполняем сравнение :)
			string 			strSelect;
			// tmpFirstName is the table name of the previous row; tSkip and tmpSkipName skip the
			// remaining rows of a table that is missing from the destination.
			DataRow[] 		foundRows=null;
			string			tmpFirstName="";
			bool			tSkip=false;
			string			tmpSkipName="";
	
			OnWindow(this, delegate
			{
				textBoxCR.Text="Compare DSN "+Environment.NewLine+"DSN source      "+
					tscbThat.SelectedItem.ToString()+Environment.NewLine+"DSN distination "+
					tscbWithThan.SelectedItem.ToString()+Environment.NewLine;
				// The result box is disabled while text is appended and re-enabled on completion
				// or by an abort from the toolbar.
				textBoxCR.Enabled=false;
			});
			// Rows arrive grouped by table, because CompareDsn adds all columns of one table
			// together. Example: source rows (A,x), (A,y), (B,z) and no table A in the
			// destination: (A,x) reports "Table A not found" and sets the skip, (A,y) is skipped,
			// and (B,z) clears the skip and is checked.
			foreach(DataRow dr in dsnThat.Rows) 
			{
				// Пропуск таблиц и интерфейсов
				if (tSkip && dr["TABLE_NAME"].ToString()==tmpSkipName) continue;
				tSkip=false;
				// далее таблицы
				if (tmpFirstName!=dr["TABLE_NAME"].ToString().Trim()) 
				{
					// Single quotes are doubled for the DataTable.Select expression, so a name
					// like O'X becomes 'O''X'.
					strSelect="TABLE_NAME='"+dr["TABLE_NAME"].ToString().Trim().Replace("'","''")+"'";
					OnWindow(this, delegate { stbMain.Text="Compare structure "+tscbThat.Text.Trim()+" "+dr["TABLE_NAME"].ToString().Trim(); });
					// The table-level lookup runs only on the first row of each table.
					foundRows=dsnWithThan.Select(strSelect);
					if (foundRows.Length==0) 
					{
						// compareTables only controls the message; the table's columns are skipped
						// either way.
						if (compareTables==true)
							OnWindow(this, delegate { textBoxCR.Text=textBoxCR.Text+Environment.NewLine+"Table "+dr["TABLE_NAME"]+" not found "; });
						tSkip=true;
						tmpSkipName=dr["TABLE_NAME"].ToString();
						continue;
					}
				}
				tmpFirstName=dr["TABLE_NAME"].ToString().Trim();
				// Looks up the same table and column in the destination. Both sides were
				// upper-cased by CompareDsn, so names differing only in case still match.
				strSelect="TABLE_NAME='"+dr["TABLE_NAME"].ToString().Trim().Replace("'","''")+"' and COLUMN_NAME='"+dr["COLUMN_NAME"].ToString().Trim().Replace("'","''")+"'";
				foundRows=dsnWithThan.Select(strSelect);
				if (foundRows.Length==0) 
				{
					if (compareFields==true)
						OnWindow(this, delegate { textBoxCR.Text=textBoxCR.Text+Environment.NewLine+"Table "+dr["TABLE_NAME"]+" - column "+dr["COLUMN_NAME"]+" not found "; });
				}
				else 
				{
					// NUMBER is the zero-based position of the column within its table, so a
					// reordered column shows both positions.
					if (compareOrder && dr["NUMBER"].ToString()!=foundRows[0]["NUMBER"].ToString())
						OnWindow(this, delegate { textBoxCR.Text=textBoxCR.Text+Environment.NewLine+"Table "+dr["TABLE_NAME"]+" - column "+dr["COLUMN_NAME"]+" source fields number "+dr["NUMBER"].ToString()+" distination fields number "+foundRows[0]["NUMBER"].ToString(); });
					// Если типы не совпадают выводим инфо
					if (dr["TYPE_NAME"].ToString().ToUpper()!=foundRows[0]["TYPE_NAME"].ToString().ToUpper())
					{
						// Types are compared case-insensitively. A length is reported only when
						// the types match and compareLength is on.
						if (compareType) 
							OnWindow(this, delegate { textBoxCR.Text=textBoxCR.Text+Environment.NewLine+"Table "+dr["TABLE_NAME"]+" - column "+dr["COLUMN_NAME"]+" source type "+dr["TYPE_NAME"].ToString()+" distination type "+foundRows[0]["TYPE_NAME"].ToString(); });
					} 
					else 
					{ 
						// если типы совпали, то проверяем длину по выбранному флагу
						if (dr["LENGTH"].ToString()!=foundRows[0]["LENGTH"].ToString() && compareLength)
							OnWindow(this, delegate { textBoxCR.Text=textBoxCR.Text+Environment.NewLine+"Table "+dr["TABLE_NAME"]+" - column "+dr["COLUMN_NAME"]+" source length "+dr["LENGTH"].ToString()+" distination length "+foundRows[0]["LENGTH"].ToString(); });
					}
				}
			}
			// Normal completion: status Ok, result box unlocked, sources unlocked, button back to
			// green.
			OnWindow(this, delegate
			{
				stbMain.Text="Ok";
				textBoxCR.Enabled=true;
				textBoxCR.Text=textBoxCR.Text+Environment.NewLine+"-------------------------------------------------------"+Environment.NewLine+"Ok";

				tscbThat.Enabled=true;
				tscbWithThan.Enabled=true;
				tsbtCompare.BackColor=Color.Green;
			});
		}

		/// <summary>
		/// Builds a table of (TABLE_NAME, COLUMN_NAME, NUMBER, TYPE_NAME, LENGTH) for every table
		/// in the given ODBC DSN. Returns null on a connection or listing error, or when the login
		/// prompt is cancelled.
		/// </summary>
		private DataTable CompareDsn(string dsnName)
		{
			DataTable		dResult=null;
			string			strConn;
			OdbcConnection	cnTmp;
			int				indexDsn=0;
			string			tmpLogin=null;
			string			tmpPwd=null;
			string			tmpDsn;

			// SeekDsn fills any stored login and password for this DSN through the ref arguments.
			tmpDsn=dsnName;
			// цепляем из пула accessную инфу dsn
			SeekDsn(tmpDsn, ref tmpLogin, ref tmpPwd);
			// если активный то берем accessную инфу из аттрибутов!
			tmpDsn=dsnName;
			// The DSN of the active connection uses the form's current login and pwd; any other
			// DSN with no stored credentials tries empty strings.
			if (dsn==tmpDsn) 
			{
				tmpLogin=login;
				tmpPwd=pwd;
			} 
			else 
			{
				if ((tmpLogin==null) | (tmpPwd==null)) 
				{
					tmpLogin="";
					tmpPwd="";
				}
			}
			
			// Коннект 'ом
			try 
			{
				// A trial open checks the credentials. If it fails, the login dialog below asks
				// for new ones with the DSN choice locked.
				strConn="pwd="+tmpPwd+";UID="+tmpLogin+";DSN="+tmpDsn;
				cnTmp=new OdbcConnection(strConn);
				cnTmp.Open();
				cnTmp.Close();
			} 
			catch 
			{
				// запрос accessной инфы
				LoginScreen  lfrmScreen=new LoginScreen(tmpDsn, tmpLogin, tmpPwd, readDsnName(),arrDsn);
				lfrmScreen.cbDsn.Enabled=false;
				// The dialog is shown through OnWindow because this method runs on the compare
				// thread.
				OnWindow(this, delegate { lfrmScreen.ShowDialog(); });
				// exit marks a cancelled dialog; the null return makes startCompare report a
				// connect error.
				if (lfrmScreen.exit==true) 
				{
					lfrmScreen.Dispose();
					return null;
				} 
				else 
				{
					tmpLogin=lfrmScreen.login;
					tmpPwd=lfrmScreen.pwd;
					// The new credentials are stored in the DSN's row of arrDsn: column 1 holds
					// the login, column 2 the password.
					indexDsn=lfrmScreen.cbDsn.Items.IndexOf(tmpDsn);
					arrDsn[indexDsn,1]=tmpLogin;
					arrDsn[indexDsn,2]=tmpPwd;
				}
					
				lfrmScreen.Dispose();
			}
			// если активное подключение, сохраняем атрибуты
			if (dsn==tmpDsn) 
			{
				try 
				{
					// For the active DSN the credentials are saved encrypted under HKLM
					// Software\SqlTools and copied into login and pwd; registry errors are
					// ignored.
					rk=Registry.LocalMachine.OpenSubKey("Software\\SqlTools",true);
					rk.SetValue("login",CP.EncryptorString(tmpLogin));
					rk.SetValue("pwd",CP.EncryptorString(tmpPwd));
				} 
				catch 
				{
				}
				login=tmpLogin;
				pwd=tmpPwd;
			}
			// A second connection is opened and kept open for all the schema reads below.
			cnTmp=new OdbcConnection("pwd="+tmpPwd+";UID="+tmpLogin+";DSN="+tmpDsn);
			try 
			{
				cnTmp.Open();
			} 
			catch (OdbcException er) 
			{
				// A failed open clears the stored credentials of this DSN so the next attempt
				// prompts again.
				SetPwdForDsn(tmpDsn,null,null);
				OnWindow(this, delegate { MessageBox.Show(er.Message); });
				return null;
			}

			try 
			{
				// чтение всех таблиц ползователя				
				String[] restrictions = {null, null, null};
				// All three restrictions are null, so every table the DSN reports is listed.
				dResult = cnTmp.GetSchema("Tables",restrictions);
			}
			catch (Exception er) 
			{
				OnWindow(this, delegate { MessageBox.Show(er.Message); });
				cnTmp.Close();
				return null;
			}

			// создаем выборку с полями которые нужны из полученной структуры
			DataTable myDt=new DataTable();
			// Output columns; NUMBER and LENGTH are typed, so each added value is converted to
			// Int16 or long.
			myDt.Columns.Add("TABLE_NAME",typeof(string));
			myDt.Columns.Add("COLUMN_NAME",typeof(string));
			myDt.Columns.Add("NUMBER",typeof(Int16));
			myDt.Columns.Add("TYPE_NAME",typeof(string));
			myDt.Columns.Add("LENGTH",typeof(long));

			DataColumn[] PrimaryKeyColumns=new DataColumn[2];
			PrimaryKeyColumns[0]=myDt.Columns["TABLE_NAME"];
			PrimaryKeyColumns[1]=myDt.Columns["COLUMN_NAME"];
			// The key is table plus column. A duplicate pair makes Rows.Add throw, which is
			// swallowed below, so the first occurrence is kept and numberInTable does not advance.
			myDt.PrimaryKey=PrimaryKeyColumns;
		
			// The positions of the name, type and length columns are found from the first Columns
			// result and reused for every later table.
			int indexColumnName=-1;
			int indexTypeName=-1;
			int indexLength=-1;

			// для каждой таблицы получаем данные о полях
			for (int i=0;i<dResult.Rows.Count;i++) 
			{
				DataTable dTable=null;
				String[] restrictions = {null, null, null};
				try 
				{
					restrictions[2]=dResult.Rows[i]["Table_name"].ToString();
				} 
				catch 
				{
					try 
					{
						restrictions[2]=dResult.Rows[i]["table_name"].ToString();
					} 
					catch 
					{
						try 
						{
							restrictions[2]=dResult.Rows[i]["Table_name"].ToString();
						} 
						catch (Exception er) 
						{
							OnWindow(this, delegate { MessageBox.Show(er.Message); });
						}
					}
				}
				// restrictions[2] holds the table name and serves as the table restriction for the
				// Columns query.
				OnWindow(this, delegate { stbMain.Text="read structure "+dsnName.Trim()+" "+restrictions[2].ToString(); });
				try 
				{
					dTable = cnTmp.GetSchema("Columns",restrictions);
				}
				catch (Exception er) 
				{
					OnWindow(this, delegate { MessageBox.Show(er.Message); });
					// A table whose columns cannot be read is left out of the result.
					continue;
				}

				// определяем индексы полей для дальнейшего чтения
				if (indexColumnName==-1)					
				{
					// Matching is by name: any name containing COLUMN_NAME, any containing TYPE_N,
					// or exactly LENGTH or COLUMN_SIZE. Because of the else-if chain each column
					// fills at most one slot, and a later match overwrites an earlier one.
					for (int y=0;y<dTable.Columns.Count;y++) 
					{
						if (dTable.Columns[y].ColumnName.ToUpper().IndexOf("COLUMN_NAME")>=0)
						{
							indexColumnName=y;
						}
						else if (dTable.Columns[y].ColumnName.ToUpper().IndexOf("TYPE_N")>=0) 
						{
							indexTypeName=y;
						} 
						// Если запрашивают LENGTH или COLUMN_SIZE
						// то в хелпе написано что может быть два варианта, хотя у Майкрософта для ODBC 3:1 
						// было LENGTH в 3:51 скорее всего COLUMN_SIZE но я все же оставлю 2 варианта :)
						else if (dTable.Columns[y].ColumnName.ToUpper()=="LENGTH" | dTable.Columns[y].ColumnName.ToUpper()=="COLUMN_SIZE") 
						{
							indexLength=y;
						}
					}
				}

				// Если все колумны определены, то продолжаем
				if (indexColumnName!=-1 & indexLength!=-1 & indexTypeName!=-1) 
				{
					// Counts positions within one table from zero: first column 0, second 1.
					int numberInTable=0;
					foreach(DataRow dr in dTable.Rows) 
					{
						try 
						{
							// Table and column names are upper-cased so the two sources match
							// regardless of case; type and length are stored as read.
							myDt.Rows.Add(
								new object[]{
												restrictions[2].ToUpper(),
												dr[indexColumnName].ToString().ToUpper(),
												numberInTable,
												dr[indexTypeName],
												dr[indexLength] 
											});
							numberInTable++;
						} 
						catch 
						{
						}
					}
				} 
				else 
				{
					// A table lacking any of the three schema columns is written to the console
					// only and contributes no rows.
					Console.WriteLine(restrictions[2]+" Error");
				}
			}
			cnTmp.Close();
			return myDt;
		}

		/// <summary>
		/// Ctrl+C copies the selected node's text; clipboard failures are ignored.
		/// </summary>
		private void tablesView_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar==3) 
			{
				try 
				{
					Clipboard.SetDataObject(tablesView.SelectedNode.Text);
				} 
				catch 
				{
				}
			}
		}

		/// <summary>
		/// The status bar shows readDsnValue for the newly selected node's text.
		/// </summary>
		private void tablesView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			stbMain.Text=readDsnValue(e.Node.Text);
		}

		/// <summary>
		/// Hides the menu unless the selected node is at the fields level; with an empty tree it
		/// shows as usual.
		/// </summary>
		private void contextMenuStrip1_Opened(object sender, System.EventArgs e)
		{
			if (tablesView.Nodes.Count!=0)
				if (tablesView.SelectedNode.Level!=(int)TreeDepthLevel.FieldsNodeLevel)
					contextMenuStrip1.Visible=false;
		}

		/// <summary>
		/// Same check as the Opened handler, applied while the menu is opening.
		/// </summary>
		private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (tablesView.Nodes.Count!=0)
				if (tablesView.SelectedNode.Level!=(int)TreeDepthLevel.FieldsNodeLevel)
					contextMenuStrip1.Close();
		}

		private void contextMenuStrip1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			
		}

		/// <summary>
		/// Shows the export dialog modally. Afterwards every setting is saved encrypted under HKLM
		/// Software\SqlTools\Export and copied back to the form's fields, so the next export starts
		/// with these values.
		/// </summary>
		private void exportToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			RegistryKey regKey;
			FormExport myExport = new FormExport(arrDsn, strDsnFrom, strDsnTo,strLoginFrom, strLoginTo,strPwdFrom, strPwdTo,boolUseScenario ,strWhereForTable, strTableFrom, strTableTo, SMTPServer, mailAddress);
			myExport.TopMost=false;
			myExport.ShowDialog();
			regKey = Registry.LocalMachine.OpenSubKey("Software\\SqlTools\\Export",true);
			regKey.SetValue("DsnFrom",CP.EncryptorString(myExport.strDsnFrom));
			regKey.SetValue("DsnTo",CP.EncryptorString(myExport.strDsnTo));
			regKey.SetValue("LoginFrom",CP.EncryptorString(myExport.strLoginFrom));
			regKey.SetValue("LoginTo",CP.EncryptorString(myExport.strLoginTo));
			regKey.SetValue("PwdFrom",CP.EncryptorString(myExport.strPwdFrom));
			regKey.SetValue("PwdTo",CP.EncryptorString(myExport.strPwdTo));
			regKey.SetValue("UseScenario",CP.EncryptorString(myExport.boolUseScenario));
			regKey.SetValue("strWhereForTable",CP.EncryptorString(myExport.strWhereForTable));
			regKey.SetValue("strTableFrom",CP.EncryptorString(myExport.strTableFrom));
			regKey.SetValue("strTableTo",CP.EncryptorString(myExport.strTableTo));
			strDsnFrom=myExport.strDsnFrom;
			strDsnTo=myExport.strDsnTo;
			strLoginFrom=myExport.strLoginFrom;
			strLoginTo=myExport.strLoginTo;
			strPwdFrom=myExport.strPwdFrom;
			strPwdTo=myExport.strPwdTo;
			strWhereForTable=myExport.strWhereForTable;
			strTableFrom=myExport.strTableFrom;
			strTableTo=myExport.strTableTo;
			boolUseScenario=myExport.boolUseScenario;
			myExport.Dispose();
		}

		/// <summary>
		/// toolStripComboBox1 selects the source. Query and Result are always available; Warehouse
		/// and Compare only when their tab exists. Result passes the list items instead of text.
		/// Any other selection does nothing.
		/// </summary>
		private void pageSetupToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			switch (toolStripComboBox1.Text) 
			{
				case "Query":
				{
					// The font is rebuilt from the FC*Print settings strings on each call, and the
					// shared pd is passed so all page settings stay in one place.
					new PageSetupForm(tbQuery.Text,null,new System.Drawing.Font(FCQPrintFont, System.Convert.ToSingle(FCQPrintSize), (FontStyle)System.Convert.ToInt16(FCQPrintStyle)),FCQPrintColor,pd);
					break;
				}

				case "Result":
				{
					new PageSetupForm(null,listboxResult.Items,new System.Drawing.Font(FCRPrintFont, System.Convert.ToSingle(FCRPrintSize), (FontStyle)System.Convert.ToInt16(FCRPrintStyle)),FCRPrintColor,pd);
					break;
				}

				case "Warehouse":
				{
					if (tabControl1.TabPages.ContainsKey("Warehouse")) 
					{
						new PageSetupForm(textBoxTR.Text,null,new System.Drawing.Font(FCTRPrintFont, System.Convert.ToSingle(FCTRPrintSize), (FontStyle)System.Convert.ToInt16(FCTRPrintStyle)),FCTRPrintColor,pd);
					}
					break;
				}

				case "Compare":
				{
					if (tabControl1.TabPages.ContainsKey("compareResult")) 
					{
						new PageSetupForm(textBoxCR.Text,null,new System.Drawing.Font(FCCPrintFont, System.Convert.ToSingle(FCCPrintSize), (FontStyle)System.Convert.ToInt16(FCCPrintStyle)),FCCPrintColor,pd);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Same source dispatch and font settings as page setup, but opens the print form.
		/// </summary>
		private void printToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			switch (toolStripComboBox1.Text) 
			{
				case "Query":
				{
					new PrintForm(tbQuery.Text,null,new System.Drawing.Font(FCQPrintFont, System.Convert.ToSingle(FCQPrintSize), (FontStyle)System.Convert.ToInt16(FCQPrintStyle)),FCQPrintColor,pd);
					break;
				}

				case "Result":
				{
					new PrintForm(null,listboxResult.Items,new System.Drawing.Font(FCRPrintFont, System.Convert.ToSingle(FCRPrintSize), (FontStyle)System.Convert.ToInt16(FCRPrintStyle)),FCRPrintColor,pd);
					break;
				}

				case "Warehouse":
				{
					if (tabControl1.TabPages.ContainsKey("Warehouse")) 
					{
						new PrintForm(textBoxTR.Text,null,new System.Drawing.Font(FCTRPrintFont, System.Convert.ToSingle(FCTRPrintSize), (FontStyle)System.Convert.ToInt16(FCTRPrintStyle)),FCTRPrintColor,pd);
					}
					break;
				}

				case "Compare":
				{
					// The key must equal the Name set in addCompareResult, or the Compare choice
					// does nothing.
					if (tabControl1.TabPages.ContainsKey("compareResult")) 
					{
						new PrintForm(textBoxCR.Text,null,new System.Drawing.Font(FCCPrintFont, System.Convert.ToSingle(FCCPrintSize), (FontStyle)System.Convert.ToInt16(FCCPrintStyle)),FCCPrintColor,pd);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Same source dispatch as print, but opens the preview form.
		/// </summary>
		private void printPreviewToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			switch (toolStripComboBox1.Text) 
			{
				case "Query":
				{
					new PreviewForm(tbQuery.Text,null,new System.Drawing.Font(FCQPrintFont, System.Convert.ToSingle(FCQPrintSize), (FontStyle)System.Convert.ToInt16(FCQPrintStyle)),FCQPrintColor,pd);
					break;
				}

				case "Result":
				{
					new PreviewForm(null,listboxResult.Items,new System.Drawing.Font(FCRPrintFont, System.Convert.ToSingle(FCRPrintSize), (FontStyle)System.Convert.ToInt16(FCRPrintStyle)),FCRPrintColor,pd);
					break;
				}

				case "Warehouse":
				{
					if (tabControl1.TabPages.ContainsKey("Warehouse")) 
					{
						new PreviewForm(textBoxTR.Text,null,new System.Drawing.Font(FCTRPrintFont, System.Convert.ToSingle(FCTRPrintSize), (FontStyle)System.Convert.ToInt16(FCTRPrintStyle)),FCTRPrintColor,pd);
					}
					break;
				}

				case "Compare":
				{
					if (tabControl1.TabPages.ContainsKey("compareResult")) 
					{
						new PreviewForm(textBoxCR.Text,null,new System.Drawing.Font(FCCPrintFont, System.Convert.ToSingle(FCCPrintSize), (FontStyle)System.Convert.ToInt16(FCCPrintStyle)),FCCPrintColor,pd);
					}
					break;
				}
			}
		}

		private void tablesView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Accepts whatever effect the drag source allows.
			e.Effect=e.AllowedEffect;
		}

		private void tablesView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// Set the drag node and initiate the DragDrop
			if (e.Button==MouseButtons.Left)
			{
				// Only a left-button drag starts, carrying the node's text as a string with Move.
				DoDragDrop(((TreeNode)e.Item).Text, DragDropEffects.Move);

			}
		}

		/// <summary>
		/// Inserts the dropped string at the character under the drop point and puts the caret at
		/// its start.
		/// </summary>
		private void tbQuery_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string			sForFilebuf;

			sForFilebuf=(string)e.Data.GetData(typeof(string));
			// The drop coordinates are in screen space, so they are converted to editor client
			// space before the character lookup.
			Point pos = tbQuery.PointToClient(new Point(e.X, e.Y)); 
			// The index is clamped at 0. Example: dropping "Orders" at index 14 of "select * from
			// where" gives "select * from Orders where", with the caret at 14.
			int chrpos = Math.Max(0, tbQuery.GetCharIndexFromPosition(pos)); 
			tbQuery.Text = tbQuery.Text.Insert(chrpos, sForFilebuf);
			tbQuery.SelectionStart=chrpos;
			tbQuery.ScrollToCaret();
		}
	}
}
