/*
 * Exercises the main window's database tree against the test data source. The tree has four
 * groups, holding tables, views, procedures and tables with triggers. Each test starts a fresh
 * window with Ui.Start, calls private handlers by reflection through Ui.Call, and ends with
 * Ui.Stop. Expanding a node starts worker threads recorded in the form's newThreadArr, so Expand
 * and Wait pump messages until all of them have ended before the tree is read. Tests that edit
 * /etc/odbc.ini or the tuning file restore the saved text in a finally block, so later tests see
 * the original settings.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SqlTools.Tests
{
	public class TreeTests
	{
		[Fact]
		public void AddOdbcDsnShowsTheNewDataSourceAndRemovingItDropsIt()
		{
			MainForm form = Ui.Start();
			TreeView tree = Ui.Field<TreeView>(form, "tablesView");
			// The scheduler's job dialog lists the data sources too: reading them there must not
			// keep this process from seeing the ones registered later (Mono's registry caches an
			// open key).
			Ui.OnDialog<Form4>(f => f.Close());
			// The Form4 handler is registered before this call because OnDialog waits on a
			// background thread for the dialog to become modal.
			Ui.Call(form, "menuItem2_Click");
			// The original bytes are kept so the removal step and the finally block can restore
			// the file exactly.
			byte[] ini = File.ReadAllBytes("/etc/odbc.ini");
			try
			{
				File.AppendAllText("/etc/odbc.ini", "\n[sqltools_tmp]\nDriver=MariaDB Unicode\nServer=localhost\nDatabase=sqltools_test2\n");
				Ui.Call(form, "addODBCDSNToolStripMenuItem_Click");
				// Until pumps messages for up to 15 seconds and fails with "timed out" if the node
				// never appears.
				Ui.Until(() => Node(tree.Nodes, "sqltools_tmp") != null, 15);
				Assert.Contains("sqltools_tmp", DsnNames(form));

				File.WriteAllBytes("/etc/odbc.ini", ini);
				// The same handler, called after the file is restored, must also drop the node, so
				// the tree follows the current file rather than only adding to it.
				Ui.Call(form, "addODBCDSNToolStripMenuItem_Click");
				Ui.Until(() => Node(tree.Nodes, "sqltools_tmp") == null, 15);
				Assert.DoesNotContain("sqltools_tmp", DsnNames(form));
			}
			finally
			{
				File.WriteAllBytes("/etc/odbc.ini", ini);
				RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources", true);
				// Passing false makes DeleteValue do nothing when the temporary name is already
				// gone.
				key.DeleteValue("sqltools_tmp", false);
				key.Close();
			}
			Ui.Stop(form);
		}

		[Fact]
		public void ExpandingADsnFillsTheFourGroupsFromTheTuningFile()
		{
			MainForm form = Ui.Start();
			TreeView tree = Ui.Field<TreeView>(form, "tablesView");
			TreeNode dsn = Node(tree.Nodes, Ui.Dsn);
			tree.SelectedNode = dsn;
			Assert.Equal("MariaDB Unicode", Ui.Field<StatusBar>(form, "stbMain").Text);
			Expand(form, dsn);
			Assert.Equal(Color.SeaGreen, dsn.ForeColor);
			// Table names are sorted before comparing, so the order they arrive in does not
			// matter; the fourth group holds t2 because it owns trg_t2.
			Assert.Equal("t1,t2", Texts(dsn.Nodes[0].Nodes, true));
			Assert.Equal("v1", Texts(dsn.Nodes[1].Nodes));
			Assert.Equal("p1", Texts(dsn.Nodes[2].Nodes));
			Assert.Equal("t2", Texts(dsn.Nodes[3].Nodes));
			Assert.Equal("trg_t2", Texts(dsn.Nodes[3].Nodes[0].Nodes));

			// Tunning > editing the tuning file: the saved change is read by the next expand.
			string file = "Settings/ExtentionTunningODBC.xml", text = File.ReadAllText(file);
			try
			{
				Ui.OnDialog<SqlTools.WindowsForms.DViewer>(f =>
				{
					TextBox box = Ui.Field<TextBox>(f, "tbText");
					// Narrowing the 'BASE TABLE' condition to t2 gives a visible change: after the
					// refresh the tables group must hold only t2.
					box.Text = box.Text.Replace("'BASE TABLE'", "'BASE TABLE' and table_name = 't2'");
					Ui.Call(f, "btSave_Click");
					f.Close();
				});
				Ui.Call(form, "editingExtetionODBCToolStripMenuItem_Click");
				tree.SelectedNode = dsn;
				Ui.Call(form, "refreshToolStripMenuItem_Click");
				// Refresh starts the load threads again, so the group can only be read after Wait.
				Wait(form);
				Assert.Equal("t2", Texts(dsn.Nodes[0].Nodes));
			}
			finally
			{
				File.WriteAllText(file, text);
			}
			Ui.Stop(form);
		}

		[Fact]
		public void AFailingOrMissingTuningQueryShowsItsErrorAndTheSourceStillLoads()
		{
			MainForm form = Ui.Start();
			TreeView tree = Ui.Field<TreeView>(form, "tablesView");
			TreeNode dsn = Node(tree.Nodes, Ui.Dsn);
			string file = "Settings/ExtentionTunningODBC.xml", text = File.ReadAllText(file);
			try
			{
				// A failing procedure query stops the load; the next expand tries again.
				File.WriteAllText(file, text.Replace("routine_schema", "nosuch_schema"));
				Expand(form, dsn);
				// The error text names the bad schema, which shows the query was run as it was
				// edited in the file.
				Assert.Contains(Ui.Messages(), m => m.Contains("nosuch_schema"));

				// Without a tables query the Tables group stays empty, the others fill, and the
				// tree still repaints.
				File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(text, "<tables [^>]*>", ""));
				// Collapsing first makes the next Expand a fresh expand of the node.
				dsn.Collapse();
				Expand(form, dsn);
				Assert.Contains(Ui.Messages(), m => m.StartsWith("Object reference not set"));
				Assert.Equal("v1", Texts(dsn.Nodes[1].Nodes));
				Assert.Equal(0, Ui.Field<int>(tree, "update_stack"));
			}
			finally
			{
				File.WriteAllText(file, text);
			}
			Ui.Stop(form);
		}

		[Fact]
		public void ExpandingAViewProcedureOrTriggerShowsItsSourceAndATableItsIndexes()
		{
			MainForm form = Ui.Start();
			TreeNode dsn = Node(Ui.Field<TreeView>(form, "tablesView").Nodes, Ui.Dsn);
			Expand(form, dsn);
			Expand(form, dsn.Nodes[1].Nodes[0]);
			// A view's child is its source as the server returns it, with fully qualified column
			// names.
			Assert.StartsWith("select `sqltools_test`.`t1`.`id` AS `id`", Texts(dsn.Nodes[1].Nodes[0].Nodes));
			// Trigger bodies sit one level deeper: group, then table t2, then trigger trg_t2,
			// whose child is its body.
			Expand(form, dsn.Nodes[3].Nodes[0].Nodes[0]);
			Assert.Equal("set new.note = coalesce(new.note, 'none')", Texts(dsn.Nodes[3].Nodes[0].Nodes[0].Nodes));
			Expand(form, dsn.Nodes[2].Nodes[0]);
			Assert.Equal("select count(*) from t1", Texts(dsn.Nodes[2].Nodes[0].Nodes));

			TreeNode t1 = Node(dsn.Nodes[0].Nodes, "t1");
			Expand(form, t1);
			Ui.Messages();	// Columns come from GetSchema, which throws under Mono
			// A table's second child holds its indexes, each index listing its columns as
			// children.
			TreeNode indexes = t1.Nodes[1];
			Assert.Equal("PRIMARY,idx_t1_name", Texts(indexes.Nodes));
			Assert.Equal("id", Texts(indexes.Nodes[0].Nodes));
			Assert.Equal("name", Texts(indexes.Nodes[1].Nodes));
			Ui.Stop(form);
		}

		[Fact]
		public void ViewBranchListsTheNodesUnderTheSelectedOneAndCloseDsnEmptiesItsGroups()
		{
			MainForm form = Ui.Start();
			TreeView tree = Ui.Field<TreeView>(form, "tablesView");
			TreeNode dsn = Node(tree.Nodes, Ui.Dsn);
			Expand(form, dsn);
			Expand(form, dsn.Nodes[0]);
			tree.SelectedNode = dsn.Nodes[0];
			string branch = Ui.Viewed(form, "toolStripMenuItem6_Click");
			// The viewer text has one node name per line; it is split on both line-break
			// characters and sorted before comparing.
			Assert.Equal(new[] { "t1", "t2" }, branch.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(t => t));

			tree.SelectedNode = dsn;
			Ui.Call(form, "toolStripMenuItem7_Click");
			// Ui's background closer dismisses the question and keeps its text; the group nodes
			// stay, but their children must be gone.
			Assert.Contains("Close DSN " + Ui.Dsn + " ?", Ui.Messages());
			Assert.All(dsn.Nodes.Cast<TreeNode>(), group => Assert.Empty(group.Nodes));
			Ui.Stop(form);
		}

		[Fact]
		public void TemplatesForAViewNameTheViewAndSelectRefusesAProcedure()
		{
			MainForm form = Ui.Start();
			TreeView tree = Ui.Field<TreeView>(form, "tablesView");
			TextBox query = Ui.Field<TextBox>(form, "tbQuery");
			TreeNode dsn = Node(tree.Nodes, Ui.Dsn);
			Expand(form, dsn);
			tree.SelectedNode = dsn.Nodes[1].Nodes[0];
			string[] handlers = { "toolStripMenuItem1_Click", "toolStripMenuItem2_Click", "toolStripMenuItem3_Click" };
			string[] templates = { "\r\nselect * from v1 where ", "\r\nupdate v1 set  where ", "\r\ndelete from v1 where " };
			// Each pass checks one handler twice: first on an empty box, then with the caret
			// between 'a' and 'b'.
			for (int i = 0; i < 3; i++)
			{
				query.Text = "";
				Ui.Call(form, handlers[i]);
				Assert.Equal(templates[i], query.Text);
				// At a caret inside the text the template goes in between, keeping both sides.
				query.Text = "ab";
				query.Select(1, 0);
				Ui.Call(form, handlers[i]);
				Assert.Equal("a" + templates[i] + "b", query.Text);
			}

			query.Text = "";
			// With a procedure selected, the select template must leave the box untouched and
			// report the refusal.
			tree.SelectedNode = dsn.Nodes[2].Nodes[0];
			Ui.Call(form, "toolStripMenuItem1_Click");
			Assert.Equal("", query.Text);
			Assert.Contains("Only for tables and views!", Ui.Messages());
			Ui.Stop(form);
		}

		[Fact]
		public void FindDatabaseObjectSelectsEachMatchingNodeByThePercentRules()
		{
			MainForm form = Ui.Start();
			TreeView tree = Ui.Field<TreeView>(form, "tablesView");
			TreeNode dsn = Node(tree.Nodes, Ui.Dsn);
			Expand(form, dsn);
			Ui.Call(form, "btViewFindNode_Click");
			FormFindNode find = Application.OpenForms.OfType<FormFindNode>().Single();
			Ui.Field<TextBox>(find, "tbFind").Text = "%2";
			// Repeated Find steps through the matches of '%2' in tree order and wraps back to the
			// first one: the second data source, table t2, trigger table t2, then the data source
			// again.
			foreach (string path in new[] { "sqltools_test2", "sqltools_test\\Tables\\t2", "sqltools_test\\Triggers\\t2", "sqltools_test2" })
			{
				Ui.Call(find, "btFind_Click");
				Assert.Equal(path, tree.SelectedNode.FullPath);
			}
			// No node name starts with X, so the dialog reports that nothing was found.
			Ui.Field<TextBox>(find, "tbFind").Text = "X%2";
			Ui.Call(find, "btFind_Click");
			Assert.Contains("Not found", Ui.Messages());
			find.Close();

			// Without a leading '%' the first piece must start the text, and without a trailing
			// one the last piece must end it; a '%' between them matches anything. Group nodes
			// (level 1) are never reported.
			Assert.Equal("sqltools_test2", Found(form, tree, "%S%2"));
			// 'S%2' must begin with s and end with 2; the match ignores case, as 'T1' finding t1
			// also shows.
			Assert.Equal("sqltools_test2", Found(form, tree, "S%2"));
			Assert.Equal("sqltools_test,sqltools_test2", Found(form, tree, "sql%test%"));
			Assert.Equal("sqltools_test", Found(form, tree, "%t"));
			// The Tables group also starts with t, but it is a level-1 node, so only the t1 and t2
			// nodes count.
			Assert.Equal("t1,t2,t2", Found(form, tree, "t%"));
			Assert.Equal("t1", Found(form, tree, "T1"));
			// A pattern with no '%' must match the whole name, so 'T' finds nothing.
			Assert.Equal("", Found(form, tree, "T"));
			// Only the Tables group contains 'able', and groups are skipped.
			Assert.Equal("", Found(form, tree, "%able%"));
			Ui.Stop(form);
		}

		[Fact]
		public void AFailedLoginAsksAgainCollapsesOnCancelAndTurnsRedOnAWrongPassword()
		{
			MainForm form = Ui.Start();
			TreeNode dsn = Node(Ui.Field<TreeView>(form, "tablesView").Nodes, Ui.Dsn);
			// The stored password is replaced with 'wrong', so expanding has to ask for a login
			// through the dialog.
			Ui.Set(form, "pwd", "wrong");
			Ui.OnDialog<LoginScreen>(f => { Ui.Call(f, "btCancel_Click"); f.Close(); });
			Expand(form, dsn);
			Assert.False(dsn.IsExpanded);
			Assert.Equal(0, dsn.Nodes[0].Nodes.Count);

			// Closed by its title bar, the dialog cancels as well: no login is tried.
			Ui.OnDialog<LoginScreen>(f => f.Close());
			Expand(form, dsn);
			Assert.False(dsn.IsExpanded);
			Assert.NotEqual(Color.Red, dsn.ForeColor);
			Assert.DoesNotContain(Ui.Messages(), m => m.Contains("Access denied"));

			// The bad password reaches the server, which refuses it; the node turns red and the
			// server's message is shown.
			Ui.OnDialog<LoginScreen>(f => { Ui.Field<TextBox>(f, "tbPwd").Text = "bad"; Ui.Call(f, "btOk_Click"); f.Close(); });
			Expand(form, dsn);
			Assert.Equal(Color.Red, dsn.ForeColor);
			Assert.Contains(Ui.Messages(), m => m.Contains("Access denied for user 'sqltools'"));

			Ui.OnDialog<LoginScreen>(f => { Ui.Field<TextBox>(f, "tbPwd").Text = Ui.Pwd; Ui.Call(f, "btOk_Click"); f.Close(); });
			Expand(form, dsn);
			Assert.Equal(Color.SeaGreen, dsn.ForeColor);
			Assert.Equal("t1,t2", Texts(dsn.Nodes[0].Nodes, true));
			Ui.Stop(form);
		}

		// Helpers of this file: expanding a node and waiting for the threads it starts, and
		// reading the tree.

		static void Expand(MainForm form, TreeNode node)
		{
			node.Expand();
			Wait(form);
		}

		static void Wait(MainForm form)
		{
			// Allows up to 60 seconds, since expanding queries the server; the wait ends only when
			// every recorded thread has ended.
			Ui.Until(() => Ui.Field<ArrayList>(form, "newThreadArr").Cast<Thread>().All(t => !t.IsAlive), 60);
		}

		static TreeNode Node(TreeNodeCollection nodes, string text)
		{
			// Looks at this level only and returns null when no node has exactly this text, which
			// the DSN test waits for.
			return nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
		}

		static string Texts(TreeNodeCollection nodes, bool sorted = false)
		{
			var texts = nodes.Cast<TreeNode>().Select(n => n.Text);
			return string.Join(",", sorted ? texts.OrderBy(t => t) : texts);
		}

		static string Found(MainForm form, TreeView tree, string pattern)
		{
			// Calling findNodes directly returns every match at once, unlike the dialog, which
			// steps through the matches one by one.
			ArrayList found = (ArrayList)Ui.Call(form, "findNodes", tree.Nodes, pattern);
			return string.Join(",", found.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
		}

		static string[] DsnNames(MainForm form)
		{
			// readDsnName is private, so reflection calls it, giving the names the program reads
			// beside what the tree shows.
			return (string[])typeof(MainForm).GetMethod("readDsnName", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
		}
	}
}
