/*
 * Fills a database-browser tree, tablesView, from DataTables of schema rows and object source
 * text. DisplayData treats a connection node's first four children as slots for tables, views,
 * procedures and triggers, and DisplayDataCI treats a node's first two children as column and
 * index slots. Every change that goes through tablesView.Invoke runs on the thread that owns the
 * tree, while expanding a tree node starts a separate thread. Source text becomes child nodes, one
 * per line, one per separator piece, or 80-character slices. DSN activation flags are read and
 * written in column 3 of the arrDsn grid.
 */
namespace SqlTools
{
	#region using directives
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Threading;
	using System.Data.Odbc;
	#endregion
	public partial class MainForm : System.Windows.Forms.Form
	{	
		#region nodes
		/// <summary>
		/// Adds the row's TABLE_NAME under the node's second child, in the slot DisplayData clears
		/// for views.
		/// </summary>
		void View_name(System.Windows.Forms.TreeNode node, System.Data.DataRow row)
		{
			node.Nodes[1].Nodes.Add(row["TABLE_NAME"].ToString());
			
			// The newest child is the last one, so it gets an empty-text child that gives it an
			// expand marker before any content is loaded.
			node.Nodes[1].Nodes[node.Nodes[1].GetNodeCount(false)-1].Nodes.Add("");
		}		
		
		/// <summary>
		/// Adds the SOURCE text as child nodes, trying three layouts in turn: real line breaks,
		/// then separatorRequest pieces, then fixed 80-character slices.
		/// </summary>
		void View_content_name(System.Windows.Forms.TreeNode node, System.Data.DataRow row)
		{			
			// Empty entries are dropped here, so blank lines never become nodes, and a one-line
			// source falls through to the next layout.
			string[] content = row["SOURCE"].ToString().Split(new string[] {"\r\n", "\n", "\r"}, StringSplitOptions.RemoveEmptyEntries);
			if(content.Length > 1)
			{
				for (int i = 0; i < content.Length; i++)			
				{				
					node.Nodes.Add(content[i].Replace("\t", " "));
				}
			}
			else
			{
				// Separator pieces that are blank after trimming are skipped below. Each other
				// piece is wrapped and every chunk is trimmed before it is added.
				content = row["SOURCE"].ToString().Split(new string[] {this.separatorRequest, "\n", "\r"}, StringSplitOptions.RemoveEmptyEntries);
				if(content.Length > 1)
				{
					for (int i = 0; i < content.Length; i++)			
					{			
						if(content[i].Trim() != "")
						{
							string nsrc = "";
							int widht = 80;
							int curId = 0;
							int moveId = 0;
							bool flag = false;
							// Pieces longer than the width are cut at their last space within it,
							// or at the width when that part holds no space.
							while (!flag)
							{
								// Once fewer than 80 characters remain, the rest is added as the
								// last chunk and the loop ends.
								if(content[i].Substring(curId).Length < widht)
								{
									nsrc = content[i].Substring(curId);
									flag = true;
								}
								else
								{
									// For example, a 100-character piece with its last space in
									// the first 80 at index 70 gives a 70-character chunk, and the
									// next chunk starts at that space.
									moveId = content[i].Substring(curId, widht).LastIndexOf(' ');
									if(moveId <= 0) moveId = widht;
									nsrc = content[i].Substring(curId, moveId);
									curId += moveId;
								}
								node.Nodes.Add(nsrc.Replace("\t", " ").Trim());
							}
						}
					}
				}
				else
				{
					// This is the fallback when neither line breaks nor separators split the text.
					int widht = 80;
					// For example, 200 characters give countLines 2: slices 0–79 and 80–159, then
					// the remainder 160–199 on the last pass.
					int countLines = row["SOURCE"].ToString().Length/widht;
					string nsrc = "";
					for (int i = 0; i < countLines + 1; i++)			
					{				
						if(i < countLines)
						{
							nsrc = row["SOURCE"].ToString().Substring(i*widht, widht);
						}
						else {
							nsrc = row["SOURCE"].ToString().Substring(i*widht);
						}				
						node.Nodes.Add(nsrc.Replace("\t", " "));
					}
				}
			}
		}
		
		/// <summary>
		/// Adds the value of the given name column under the third child, the procedures slot, with
		/// an empty placeholder child like View_name.
		/// </summary>
		void Proc_name(System.Windows.Forms.TreeNode node, System.Data.DataRow row, DataColumn col)
		{
			node.Nodes[2].Nodes.Add(row[col].ToString());	
			
			node.Nodes[2].Nodes[node.Nodes[2].GetNodeCount(false)-1].Nodes.Add("");
		}	
		
		/// <summary>
		/// Adds the procedure name and then its whole source under that new name node at once,
		/// unlike Proc_name, which adds only a placeholder.
		/// </summary>
		void Proc_name_Old(System.Windows.Forms.TreeNode node, System.Data.DataRow row, DataColumn col)
		{
			node.Nodes[2].Nodes.Add(row[col].ToString());	

			if(row["SOURCE"].ToString() != "")
			{
				string[] content = row["SOURCE"].ToString().Split(new string[] {"\r\n", "\n", "\r"}, StringSplitOptions.RemoveEmptyEntries);
				if(content.Length > 1)
				{
					for (int i = 0; i < content.Length; i++)			
					{				
						if(content[i].Trim() != "")
						{
							node.Nodes[2].Nodes[node.Nodes[2].GetNodeCount(false)-1].Nodes.Add(content[i].Replace("\t", " "));
						}
					}
				}
				else
				{
					content = row["SOURCE"].ToString().Split(new string[] {this.separatorRequest, "\n", "\r"}, StringSplitOptions.RemoveEmptyEntries);
					if(content.Length > 1)
					{
						for (int i = 0; i < content.Length; i++)			
						{				
							if(content[i].Trim() != "")
							{
								int widht = 80;
								int countLines = content[i].Length/widht;
								string nsrc = "";
								for (int j = 0; j < countLines + 1; j++)			
								{				
									if(j < countLines)
									{
										nsrc = content[i].Substring(j*widht, widht);
									}
									else {
										// The separator was consumed by Split, so it is put back
										// at the end of each piece's last slice.
										nsrc = content[i].Substring(j*widht) + this.separatorRequest;
									}				
									node.Nodes[2].Nodes[node.Nodes[2].GetNodeCount(false)-1].Nodes.Add(nsrc.Replace("\t", " "));	
								}
							}
						}
					}
					else
					{
						int widht = 80;
						int countLines = row["SOURCE"].ToString().Length/widht;
						string nsrc = "";
						for (int i = 0; i < countLines + 1; i++)			
						{				
							if(i < countLines)
							{
								nsrc = row["SOURCE"].ToString().Substring(i*widht, widht);
							}
							else {
								nsrc = row["SOURCE"].ToString().Substring(i*widht);
							}				
							node.Nodes[2].Nodes[node.Nodes[2].GetNodeCount(false)-1].Nodes.Add(nsrc.Replace("\t", " "));
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Adds the row's second column as a trigger name. The single-space child gives it an
		/// expand marker.
		/// </summary>
		void Trigger_name(System.Windows.Forms.TreeNode node, System.Data.DataRow row)
		{
			node.Nodes.Add(row[1].ToString());
			
			node.Nodes[node.GetNodeCount(false)-1].Nodes.Add(" ");
		}
		
		/// <summary>
		/// Puts the trigger's SOURCE under the node with the same three-layout fallback as
		/// View_content_name.
		/// </summary>
		void Trigger_source(System.Windows.Forms.TreeNode node, System.Data.DataRow row)
		{
			// StringSplitOptions.None keeps blank lines, so empty nodes keep the source's vertical
			// spacing.
			string[] content = row["SOURCE"].ToString().Split(new string[] {"\r\n", "\n", "\r"}, StringSplitOptions.None);
			if(content.Length > 1)
			{
				for (int i = 0; i < content.Length; i++)			
				{				
					node.Nodes.Add(content[i].Replace("\t", " "));
				}
			}
			else
			{
				content = row["SOURCE"].ToString().Split(new string[] {this.separatorRequest}, StringSplitOptions.None);
				if(content.Length > 1)
				{
					for (int i = 0; i < content.Length; i++)			
					{				
						if(content[i].Trim() != "")
						{
							int widht = 80;
							int countLines = content[i].Length/widht;
							string nsrc = "";
							for (int j = 0; j < countLines + 1; j++)			
							{				
								if(j < countLines)
								{
									nsrc = content[i].Substring(j*widht, widht);
								}
								else {
									nsrc = content[i].Substring(j*widht) + this.separatorRequest;
								}				
								node.Nodes.Add(nsrc.Replace("\t", " "));
							}
						}
					}
				}
				else
				{
					int widht = 80;
					int countLines = row["SOURCE"].ToString().Length/widht;
					string nsrc = "";
					for (int i = 0; i < countLines + 1; i++)			
					{				
						if(i < countLines)
						{
							nsrc = row["SOURCE"].ToString().Substring(i*widht, widht);
						}
						else {
							nsrc = row["SOURCE"].ToString().Substring(i*widht);
						}				
						node.Nodes.Add(nsrc.Replace("\t", " "));
					}
				}
			}
		}
		
		/// <summary>
		/// Adds the source under the node's last child. It splits on line breaks and otherwise
		/// slices at 80 characters.
		/// </summary>
		void Proc_content(System.Windows.Forms.TreeNode node, System.Data.DataRow row)
		{
			string[] content = row["SOURCE"].ToString().Split(new string[] {"\r\n", "\n", "\r"}, StringSplitOptions.None);
			if(content.Length > 1)
			{
				for (int i = 0; i < content.Length; i++)			
				{				
					node.Nodes[node.GetNodeCount(false)-1].Nodes.Add(content[i].Replace("\t", " "));
				}
			}
			else
			{
				int widht = 80;
				// The slicing fallback reads the row's third column, not the SOURCE column checked
				// above.
				int countLines = row[2].ToString().Length/widht;
				string nsrc = "";
				for (int i = 0; i < countLines + 1; i++)			
				{				
					if(i < countLines)
					{
						nsrc = row[2].ToString().Substring(i*widht, widht);
					}
					else {
						nsrc = row[2].ToString().Substring(i*widht);
					}				
					node.Nodes[node.GetNodeCount(false)-1].Nodes.Add(nsrc.Replace("\t", " "));
				}
			}
		}
		
		/// <summary>
		/// Adds a table name from the row's first column under the fourth child, the triggers slot.
		/// </summary>
		void Trigger_table_name(System.Windows.Forms.TreeNode node, System.Data.DataRow row)
		{
			node.Nodes[3].Nodes.Add(row[0].ToString());
		}
		
		#endregion

		/// <summary>
		/// Replaces the node's children with the trigger source from the table's first row.
		/// </summary>
		private void DisplayDataLevel3(DataTable table, TreeNode node)
		{
			if(table != null)
			{
				try
				{
					this.tablesView.BeginUpdate();
							// Во первых очистить дересо (если содержимое не нужно - раскоментить
							node.Nodes.Clear();
							// An empty table makes Rows[0] throw. The catch shows the message, and
							// finally still ends the update.
							DataRow row = table.Rows[0];
								// отобразить данные
								this.tablesView.Invoke(new dlgViewNodeTriggers(this.Trigger_source), new Object[] {node, row});
					}
					catch(Exception fail1x)
					{
						MessageBox.Show(fail1x.Message);
					}
					finally
					{
						this.tablesView.EndUpdate();
					}
			}
		}
		
		/// <summary>
		/// Rebuilds the four group slots of the node from four tables. Each slot has its own
		/// try/finally, so a failure in one slot still lets the later ones fill, and every
		/// BeginUpdate is matched.
		/// </summary>
		private void DisplayData(DataTable table, DataTable tableView, DataTable tableProc, DataTable tableT, TreeNode node)
		{
			try
			{
				this.tablesView.BeginUpdate();
						// Во первых очистить дересо (если содержимое не нужно - раскоментить
						node.Nodes[0].Nodes.Clear();
						int cnt = 0;
						// A null table throws on Rows. The outer catch reports it and the view
						// section still runs.
						foreach (DataRow row in table.Rows)
						{	
							try {
								// отобразить данные
								this.tablesView.Invoke(new dlgViewNode(this.TABLE_NAME), new Object[] {node, row, cnt});
								cnt++;
							}
							catch
							{
								try {
								this.tablesView.Invoke(new dlgViewNode(this.table_name), new Object[] {node, row, cnt});	
								cnt++;
								}
								catch {
									try {
									this.tablesView.Invoke(new dlgViewNode(this.Table_name), new Object[] {node, row, cnt});	
									cnt++;
									}
									catch(Exception fail3x) {
										MessageBox.Show(fail3x.Message);
									}
								}
							}
						}					
					}
					catch(Exception fail8xx)
					{
						MessageBox.Show(fail8xx.Message);
					}
					finally
					{
						this.tablesView.EndUpdate();
					}
					
					{
						try
						{
							this.tablesView.BeginUpdate();
							// Во первых очистить дересо (если содержимое не нужно - раскоментить
							node.Nodes[1].Nodes.Clear();
							if(tableView != null)
							{
							foreach (DataRow row in tableView.Rows)
							{	
									foreach (DataColumn col in tableView.Columns)
									{
										// A view row is shown only when some column is named
										// TABLE_NAME, with case and surrounding spaces ignored.
										// The break keeps it to one node per row.
										if(col.ColumnName.ToUpper().Trim() == "TABLE_NAME")
										{
											// отобразить данные
											this.tablesView.Invoke(new dlgViewNodeRow(this.View_name), new Object[] {node, row});
											break;
										}
									}
							}
							}					
						}
						catch(Exception fail3xx)
						{
							MessageBox.Show(fail3xx.Message);
						}
						finally
						{
							this.tablesView.EndUpdate();
						}
					}
					
					{
						try
						{
							this.tablesView.BeginUpdate();
							// Во первых очистить дересо (если содержимое не нужно - раскоментить
							node.Nodes[2].Nodes.Clear();
							if(tableProc != null)
							{
							foreach (DataRow row in tableProc.Rows)
							{	
									foreach (DataColumn col in tableProc.Columns)
									{
										// The first column whose name contains NAME is used. This
										// match is case-sensitive.
										if(col.ColumnName.IndexOf("NAME") !=  -1)
										{
											// отобразить данные
											this.tablesView.Invoke(new dlgViewNodeView(this.Proc_name), new Object[] {node, row, col});
											break;
										}
									}
							}
							}					
						}
						catch(Exception fail4xx)
						{
							MessageBox.Show(fail4xx.Message);
						}
						finally
						{
							this.tablesView.EndUpdate();
						}
					}
					
					{
						try
						{
							this.tablesView.BeginUpdate();
							// Во первых очистить дересо (если содержимое не нужно - раскоментить
							node.Nodes[3].Nodes.Clear();
							string inpsrc = "";
							int recInx = -1;
							if(tableT != null)
							{
							// Rows are grouped by their first column while they stay adjacent. For
							// example, (A,t1), (A,t2), (B,t3) give a node A holding t1 and t2, and
							// a node B holding t3. recInx indexes the group node just added.
							foreach (DataRow row in tableT.Rows)
							{	
									if(row[0].ToString() != inpsrc)
									{
										recInx++;
										inpsrc = row[0].ToString();
										this.tablesView.Invoke(new dlgViewNodeTriggers(this.Trigger_table_name), new Object[] {node, row});
										this.tablesView.Invoke(new dlgViewNodeTriggers(this.Trigger_name), new Object[] {node.Nodes[3].Nodes[recInx], row});
									}
									else 
									{
										this.tablesView.Invoke(new dlgViewNodeTriggers(this.Trigger_name), new Object[] {node.Nodes[3].Nodes[recInx], row});
									}
								}
							}					
						}
							catch(Exception fail5xx)
							{
								MessageBox.Show(fail5xx.Message);
							}
							finally
							{
								this.tablesView.EndUpdate();
							}
					}
		}
		
		private void INDEX_COLUMN_NAME(System.Windows.Forms.TreeNode node, System.Data.DataRow row)
		{
			node.Nodes[0].Nodes.Add(row["COLUMN_NAME"].ToString());
		}
		
		private void INDEX_column_name(System.Windows.Forms.TreeNode node, System.Data.DataRow row)
		{
			node.Nodes[0].Nodes.Add(row["column_name"].ToString());
		}
		
		/// <summary>
		/// Adds a "column = value" line under the n-th node of the first child.
		/// </summary>
		private void INDEX_FIELDS(System.Windows.Forms.TreeNode node, System.Data.DataRow row, System.Data.DataColumn col, int n)
		{
			node.Nodes[0].Nodes[n].Nodes.Add(col.ColumnName.Trim() + " = " + row[col].ToString());
		}

		private void ViewNodeRow(System.Windows.Forms.TreeNode node, System.Data.DataRow row)
		{
			node.Nodes[1].Nodes.Add(row["INDEX_NAME"].ToString());
		}
		
		/// <summary>
		/// Clears the node, then shows the row's SOURCE using the same three layouts. Here line
		/// splitting keeps blank entries but skips blank lines when adding, and the last slice of
		/// each separator piece gets the separator plus a space.
		/// </summary>
		private void ViewProcContent(System.Windows.Forms.TreeNode node, System.Data.DataRow row)
		{
			// Во первых очистить дересо (если содержимое не нужно - раскоментить
			node.Nodes.Clear();
			if(row != null)
			{
				if(row["SOURCE"].ToString() != "")
				{				
					string[] content = row["SOURCE"].ToString().Split(new string[] {"\r\n", "\n", "\r"}, StringSplitOptions.None);
					if(content.Length > 1)
					{
						for (int i = 0; i < content.Length; i++)			
						{				
							if(content[i].Trim() != "")							
							{
								node.Nodes.Add(content[i].Replace("\t", " "));
							}
						}
					}
					else
					{
						content = row["SOURCE"].ToString().Split(new string[] {this.separatorRequest}, StringSplitOptions.None);
						if(content.Length > 1)
						{
							for (int i = 0; i < content.Length; i++)			
							{				
								if(content[i].Trim() != "")
								{
									int widht = 80;
									int countLines = content[i].Length/widht;
									string nsrc = "";
									for (int j = 0; j < countLines + 1; j++)			
									{				
										if(j < countLines)
										{
											nsrc = content[i].Substring(j*widht, widht);
										}
										else {
											nsrc = content[i].Substring(j*widht) + this.separatorRequest + " ";
										}				
										node.Nodes.Add(nsrc.Replace("\t", " "));
									}
								}
							}
						}
						else
						{
							int widht = 80;
							int countLines = row["SOURCE"].ToString().Length/widht;
							string nsrc = "";
							for (int i = 0; i < countLines + 1; i++)			
							{				
								if(i < countLines)
								{
									nsrc = row["SOURCE"].ToString().Substring(i*widht, widht);
								}
								else {
									nsrc = row["SOURCE"].ToString().Substring(i*widht);
								}				
								node.Nodes.Add(nsrc.Replace("\t", " "));
							}
						}
					}
				}
		}
		}
		
		private void ViewNodeRowN(System.Windows.Forms.TreeNode node, System.Data.DataRow row, int n)
		{
			node.Nodes[1].Nodes[n].Nodes.Add(row["COLUMN_NAME"].ToString());
		}
		
		/// <summary>
		/// Fills the first child with one node per tableC row and its non-empty attributes, and the
		/// second child with index nodes built from tableI. This method does not call BeginUpdate.
		/// </summary>
		private void DisplayDataCI(DataTable tableC, DataTable tableI, TreeNode node)
		{
			if(tableC != null)
			{
				try
					{
						// Во первых очистить дересо (если содержимое не нужно - раскоментить
						node.Nodes[0].Nodes.Clear();
						int i = 0;
						foreach (DataRow row in tableC.Rows)
						{	
							bool flag = false;
							// flag makes only the first column pass add the row's name node. Every
							// column, including the first, is then checked for an attribute line.
							foreach (DataColumn col in tableC.Columns)
							{
								// исходные группы
								if(!flag)
								{
									try
									{
										// отобразить данные
										this.tablesView.Invoke(new dlgViewNodeRow(this.INDEX_COLUMN_NAME), new Object[] {node, row});
									}
									catch
									{
										try
										{
											// отобразить данные
											this.tablesView.Invoke(new dlgViewNodeRow(this.INDEX_column_name), new Object[] {node, row});
										}
										catch(Exception fail6x){
											MessageBox.Show(fail6x.Message);
											break;
										}
									}
								}
								flag = true;
								// The name column and blank values are left out. i is the row's
								// position, which matches its node's index since the slot was
								// cleared.
								if(col.ColumnName.ToUpper() != "COLUMN_NAME" && ((row[col]).ToString()).Trim() != "")
								{
									this.tablesView.Invoke(new dlgViewNodeIndexFields(this.INDEX_FIELDS), new Object[] {node, row, col, i});
								}
							}
							i++;
						}												
					}
					catch(Exception fail6xx)
					{
						MessageBox.Show(fail6xx.Message);
					}
			}
			{
			{
				if(tableI != null)
					{
					try
					{
						int l = 0;
						int j = 0;
						
						// Во первых очистить дересо (если содержимое не нужно - раскоментить
						node.Nodes[1].Nodes.Clear();
						
						string curName = "";
						// Rows are grouped by upper-cased INDEX_NAME. For example, (PK,id),
						// (PK,code), (IX1,name) put id and code under node 0, and name under node
						// 1. l moves on only when a later name differs.
						foreach (DataRow row in tableI.Rows)
						{	
							if(row["INDEX_NAME"].ToString().ToUpper() != curName)
							{
								if(curName != "")
								{
									l++;
								}
								j = 0;
								this.tablesView.Invoke(new dlgViewNodeRow(this.ViewNodeRow), new Object[] {node, row});
								curName = row["INDEX_NAME"].ToString().ToUpper();
							}
							// отобразить данные
							this.tablesView.Invoke(new dlgViewNode(this.ViewNodeRowN), new Object[] {node, row, l});
							j++;
						}
					}
					catch(Exception fail7xx)
					{
						MessageBox.Show(fail7xx.Message);
					}
					}
			}
			}
		}
		
		/// <summary>
		/// Shows the first row's source under the node. An empty table makes Rows[0] throw, which
		/// is caught.
		/// </summary>
		private void DisplayProcContent(DataTable tableProcContent, TreeNode node)
		{
			if(tableProcContent != null)
			{
						try
						{
							// отобразить данные
							this.tablesView.Invoke(new dlgViewNodeRow(this.ViewProcContent), new Object[] {node, tableProcContent.Rows[0]});
						}
			catch(Exception fail8x)
			{
				// This error path passes the message box through OnWindow instead of showing it
				// directly.
				OnWindow(this, delegate { MessageBox.Show(fail8x.Message); });
			}		
			}
		}
		
		/// <summary>
		/// Clears the first child, then adds every TABLE_NAME column value, in any case, under the
		/// second child. It calls the tree directly, not through Invoke.
		/// </summary>
		private void DisplayIndexes(DataTable table, TreeNode node)
		{
			try
			{
				this.tablesView.BeginUpdate();
						// Во первых очистить дересо (если содержимое не нужно - раскоментить
						node.Nodes[0].Nodes.Clear();
						foreach (DataRow row in table.Rows)
						{	
							foreach (DataColumn col in table.Columns)
							{
								switch (col.ColumnName.ToUpper())
								{
									case "TABLE_NAME":
									node.Nodes[1].Nodes.Add(row[col].ToString());
									break;
								}
							}
						}					
						this.tablesView.EndUpdate();
						}
					catch(Exception fail9x)
					{
						MessageBox.Show(fail9x.Message);
					}					
		}
		
		private void menuItem11_Click(object sender, System.EventArgs e)
		{
			this.tablesView.Visible = !(this.tablesView.Visible);
		}
		
		/// <summary>
		/// Values 1 and 2 each block the calling thread for ten 30 ms sleeps, about 300 ms. Any
		/// other value returns at once.
		/// </summary>
		private void viewtb(byte rg)
		{
			switch (rg)
			{
				case 1:
					for (int i1 = 0; i1 < 10; i1++)
					{	System.Threading.Thread.Sleep(30);		}
					break;
				case 2:
					for (int i2 = 0; i2 < 10; i2++)
					{	System.Threading.Thread.Sleep(30);		}
					break;
				default:
					break;
			}
		}
		
		private void invokeAfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e) {}
		
		/// <summary>
		/// Finds the first arrDsn row whose column 0 equals localDsn and stores "1" or "0" in its
		/// column 3. Nothing changes when no row matches.
		/// </summary>
		private void SetFlagActivation(string localDsn, bool check)
		{
			for (int j = 0; j < this.arrDsn.GetLongLength(0); j++)
			{
				if(this.arrDsn[j, 0] == localDsn)
				{
					if(check)
					{
						this.arrDsn[j, 3] = "1";
					}
					else
					{
						this.arrDsn[j, 3] = "0";
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Returns true only when the first matching row holds "1" in column 3. It returns false
		/// for any other value or for no match.
		/// </summary>
		private bool GetFlagActivation(string localDsn)
		{
			for (int j = 0; j < this.arrDsn.GetLongLength(0); j++)
			{
				if(this.arrDsn[j, 0] == localDsn)
				{
					if(this.arrDsn[j, 3] == "1")
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The expand handler hands the event args to tablesView_AfterExpand on a new thread, so it
		/// returns at once.
		/// </summary>
		private void tablesViewAfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			Thread currThr = new Thread(new ParameterizedThreadStart(this.tablesView_AfterExpand));
			if(this.newThreadArr == null) 
			{
				this.newThreadArr = new System.Collections.ArrayList();
			}
			this.newThreadArr.Add(currThr);
			// The thread is added to newThreadArr, which is created on first use, before it
			// starts.
			currThr.Start(e);
		}
	}
}
