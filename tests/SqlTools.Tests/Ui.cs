using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SqlTools.Tests
{
	/// <summary>
	/// Drives the program's own forms: starts the main window as the program does (Show raises
	/// Load, so MainForm_Load runs behind the trial check), calls its handlers, and closes every
	/// message box that appears, keeping its text.
	/// </summary>
	static class Ui
	{
		public const string Dsn = "sqltools_test", Login = "sqltools", Pwd = "sqltools";
		static readonly List<string> messages = new List<string>();

		static Ui()
		{
			Thread closer = new Thread(() =>
			{
				while (true)
				{
					Thread.Sleep(100);
					foreach (Form form in Forms())
					{
						if (form == null || form.GetType().Name != "MessageBoxForm" || form.Tag != null) continue;
						form.Tag = "closing";
						lock (messages) messages.Add((string)Field(form, "msgbox_text"));
						form.BeginInvoke(new MethodInvoker(form.Close));
					}
				}
			});
			closer.IsBackground = true;
			closer.Start();
		}

		/// <summary>
		/// The open forms, copied under the lock other threads take.
		/// </summary>
		static Form[] Forms()
		{
			lock (typeof(Application))
			{
				Form[] forms = new Form[Application.OpenForms.Count];
				((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
				return forms;
			}
		}

		/// <summary>
		/// The texts of the message boxes closed so far; reading them empties the list.
		/// </summary>
		public static List<string> Messages()
		{
			lock (messages)
			{
				List<string> copy = new List<string>(messages);
				messages.Clear();
				return copy;
			}
		}

		/// <summary>
		/// Starts the main window afresh (no settings, no scheduled jobs) with the test DSN stored
		/// as the last connection, as a user who connected before finds it.
		/// </summary>
		public static MainForm Start()
		{
			Registry.LocalMachine.DeleteSubKeyTree("Software\\SqlTools", false);
			RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\SqlTools");
			key.SetValue("dsn", EncryptProvider.CP.EncryptorString(Dsn));
			key.SetValue("login", EncryptProvider.CP.EncryptorString(Login));
			key.SetValue("pwd", EncryptProvider.CP.EncryptorString(Pwd));
			key.Close();
			return Open();
		}

		/// <summary>
		/// Starts the main window with the settings a previous start left.
		/// </summary>
		public static MainForm Open()
		{
			Messages();
			MainForm form = new MainForm();
			form.Show();
			Pump();
			return form;
		}

		/// <summary>
		/// Closes the main window through its own closing handlers (the quit question is closed).
		/// </summary>
		public static void Stop(MainForm form)
		{
			form.Close();
			form.Dispose();
			Pump();
		}

		public static object Call(object target, string name, params object[] args)
		{
			if (args.Length == 0) args = new object[] { null, EventArgs.Empty };
			try
			{
				return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		public static object Field(object target, string name)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (field != null) return field.GetValue(target);
			}
			throw new MissingFieldException(name);
		}

		public static T Field<T>(object target, string name)
		{
			return (T)Field(target, name);
		}

		public static void Set(object target, string name, object value)
		{
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>
		/// Pumps this thread's messages (worker threads Invoke onto it) until the condition holds.
		/// </summary>
		public static void Until(Func<bool> condition, int seconds = 30)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!condition())
			{
				Assert.True(DateTime.Now < end, "timed out");
				Pump();
			}
		}

		public static void Pump()
		{
			Application.DoEvents();
			Thread.Sleep(20);
		}

		/// <summary>
		/// Waits for the thread held in the named field (a query run, a compare ...) to end.
		/// </summary>
		public static void Join(object target, string threadField)
		{
			Until(() => { Thread t = Field<Thread>(target, threadField); return t == null || !t.IsAlive; }, 60);
		}

		/// <summary>
		/// Sets the query, runs it through the run button, waits for the run and returns the result lines.
		/// </summary>
		public static List<string> Run(MainForm form, string sql)
		{
			Field<TextBox>(form, "tbQuery").Text = sql;
			Call(form, "runScriptToolStripMenuItem_Click");
			Join(form, "tQuery");
			return Lines(form);
		}

		public static List<string> Lines(MainForm form)
		{
			return Field<ListBox>(form, "listboxResult").Items.Cast<object>().Select(i => i.ToString()).ToList();
		}

		/// <summary>
		/// From a background thread: waits for the modal form of type T to be shown (Mono shows it
		/// before it is modal, and closing it then disposes it), then (after the given milliseconds)
		/// acts on it on its own thread; a failing act closes it. The caller then opens the form with
		/// the handler under test.
		/// </summary>
		public static void OnDialog<T>(Action<T> act, int after = 0) where T : Form
		{
			OnForm(f => f as T, act, after);
		}

		/// <summary>
		/// As OnDialog, for a common dialog (file, page setup): Mono shows it on a form that holds
		/// the dialog as its owner.
		/// </summary>
		public static void OnCommonDialog<T>(Action<T> act) where T : CommonDialog
		{
			OnForm(f => f.GetType().Name == "DialogForm" ? Field(f, "owner") as T : null, act, 0);
		}

		/// <summary>
		/// Chooses the file in the next open or save file dialog, as a user types it and clicks Open or Save.
		/// </summary>
		public static void OnFileDialog(string file)
		{
			OnCommonDialog<FileDialog>(d =>
			{
				Field<ComboBox>(d, "fileNameComboBox").Text = file;
				Field<Button>(d, "openSaveButton").PerformClick();
			});
		}

		static void OnForm<T>(Func<Form, T> pick, Action<T> act, int after) where T : class
		{
			Thread driver = new Thread(() =>
			{
				for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end; Thread.Sleep(100))
				{
					Form form = Array.Find(Forms(), f => f != null && f.Visible && f.IsHandleCreated && f.Modal && pick(f) != null);
					if (form == null) continue;
					Thread.Sleep(after);
					try
					{
						form.Invoke(new MethodInvoker(() => act(pick(form))));
					}
					catch
					{
						form.BeginInvoke(new MethodInvoker(form.Close));
					}
					return;
				}
			});
			driver.IsBackground = true;
			driver.Start();
		}

		/// <summary>
		/// Calls the handler that opens the viewer and returns the text it showed; the viewer is closed.
		/// </summary>
		public static string Viewed(MainForm form, string handler)
		{
			string text = null;
			OnDialog<SqlTools.WindowsForms.DViewer>(f => { text = Field<TextBox>(f, "tbText").Text; f.Close(); });
			Call(form, handler);
			return text;
		}

		/// <summary>
		/// Runs SQL on a DSN outside the program (to set up and clean up rows) and returns the first value.
		/// </summary>
		public static object Sql(string dsn, string sql)
		{
			using (OdbcConnection connection = new OdbcConnection("DSN=" + dsn + ";UID=" + Login + ";PWD=" + Pwd))
			{
				connection.Open();
				return new OdbcCommand(sql, connection).ExecuteScalar();
			}
		}
	}
}
