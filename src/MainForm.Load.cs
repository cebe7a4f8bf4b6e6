/*
 * Starts the main window: the code returned by getInfo sets trial or full mode or ends the
 * application, and then settings are read from the Software\SqlTools registry key. Each missing
 * value is written back with a default, so later starts find it. Colours and fonts are applied to
 * the query box, result list and tablesView, while connection, export and layout settings go into
 * form fields. Each subkey under Scheduler becomes both a row in listView1 and a Scheduler entry
 * at the same index. Two background threads start during load, and the saved query text is
 * reloaded. The helpers gather ODBC data source names for the login dialog, whose choices the
 * click handler writes back to the registry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Security.Cryptography;
using System.Drawing.Printing;
using System.Threading;
using Microsoft.Win32;
using System.Data.Odbc;
using System.Data.Common;
using System.Data.Sql;


namespace SqlTools
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// The outer try catches anything the steps below throw. After such an exception the
			// rest of the load is skipped, including the saved-query reload and the timerDSNList
			// thread.
			try 
			{
				startSplesh();
				Constant.Version=Constant.enVersion.Trial;
				Constant.Version = Constant.enVersion.Trial;
				// Result codes from getInfo: 0 and 4 give the full version. 1, 2, 6, 8 and 9 show
				// a message, set ErrorClose and exit. 3 only warns and stays trial. Any other
				// value, such as 5 or 7, falls to default and stays trial.
				switch (getInfo()) 
				{
					case 0: Constant.Version = Constant.enVersion.Full;
						break;
					// Application.Exit does not stop this method, so each fatal case returns at
					// once to keep the rest of the load from running.
					case 1: MessageBox.Show("Not correct format of the file to configure, are registered!");
						// ErrorClose also changes the outer catch: with it set, a later exception
						// leads to Exit instead of a message box.
						ErrorClose = true;
						Application.Exit();
						return;
					case 2: MessageBox.Show("Your trial period has expired !"+Environment.NewLine+"Necessary registration (registration@vendor.example)");
						ErrorClose=true;
						Application.Exit();
						return;
					case 3: MessageBox.Show("Period expires, are registered!");
						break;
					case 4: Constant.Version = Constant.enVersion.Full;
						break;
					case 6:
						MessageBox.Show("Error create the file configure");
						ErrorClose=true;
						Application.Exit();
						return;
					case 8:
						MessageBox.Show("Error read computer configure");
						ErrorClose=true;
						Application.Exit();
						return;
					case 9:
						MessageBox.Show("Error instalation! Necessary registration "+"mailto:admin@vendor.example".ToString());
						ErrorClose=true;
						Application.Exit();
						return;
					default:
						break;
				}
				// Reached as Trial for code 3 and for the default case; codes 0 and 4 skip this
				// notice.
				if(Constant.Version==Constant.enVersion.Trial) 
				{
					MessageBox.Show("Trial version, registered please");
				}

				// The root key is opened writable because defaults are written into it below. If
				// it is missing it is created, and if creation throws, the message is shown and
				// the form closes.
				rk=Registry.LocalMachine;
				RegistryKey lrk=rk.OpenSubKey("Software\\SqlTools",true);
				if(lrk==null) 
				{
					try 
					{
						rk=rk.CreateSubKey("Software\\SqlTools");
					}
					catch(Exception fe) 
					{
						MessageBox.Show(fe.Message);
						Close();
						return;
					}
				}
				else 
				{
					rk.Close();
					rk=lrk;
				}

				// The Export subkey is seeded on first run with a value for every name read just
				// below, so those reads find a stored value. UseScenario starts as "0" and the
				// rest as a single space.
				RegistryKey rke=Registry.LocalMachine.OpenSubKey("Software\\SqlTools\\Export",true);
				if(rke==null) 
				{
					rke=Registry.LocalMachine.CreateSubKey("Software\\SqlTools\\Export");
					rke.SetValue("DsnFrom",CP.EncryptorString(" "));
					rke.SetValue("DsnTo",CP.EncryptorString(" "));
					rke.SetValue("LoginFrom",CP.EncryptorString(" "));
					rke.SetValue("LoginTo",CP.EncryptorString(" "));
					rke.SetValue("PwdFrom",CP.EncryptorString(" "));
					rke.SetValue("PwdTo",CP.EncryptorString(" "));
					rke.SetValue("UseScenario",CP.EncryptorString("0"));
					rke.SetValue("strWhereForTable",CP.EncryptorString(" "));
					rke.SetValue("strTableFrom",CP.EncryptorString(" "));
					rke.SetValue("strTableTo",CP.EncryptorString(" "));
				}
				// Each Export value is read as a byte array, in the form written above, and passed
				// through CP.DescriptorString into its field.
				strDsnFrom =		CP.DescriptorString((byte[]) rke.GetValue("DsnFrom"));
				strDsnTo =		CP.DescriptorString((byte[]) rke.GetValue("DsnTo"));
				strLoginFrom =		CP.DescriptorString((byte[]) rke.GetValue("LoginFrom"));
				strLoginTo =		CP.DescriptorString((byte[]) rke.GetValue("LoginTo"));
				strPwdFrom =		CP.DescriptorString((byte[]) rke.GetValue("PwdFrom"));
				strPwdTo =		CP.DescriptorString((byte[]) rke.GetValue("PwdTo"));
				boolUseScenario =	CP.DescriptorString((byte[]) rke.GetValue("UseScenario"));
				strWhereForTable =	CP.DescriptorString((byte[]) rke.GetValue("strWhereForTable"));
				strTableFrom =		CP.DescriptorString((byte[]) rke.GetValue("strTableFrom"));
				strTableTo =		CP.DescriptorString((byte[]) rke.GetValue("strTableTo"));
				rke.Close();
				
				// Colours are kept as the decimal text of a Win32 colour value. Blue gives
				// ColorTranslator.ToWin32 the value 0x00FF0000, stored as "16711680", and
				// FromWin32 turns that back into blue for the query box.
				FCQEditColor=		(string) rk.GetValue("FCQEditColor");
                if (FCQEditColor==null) 
				{
					FCQEditColor=System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Blue).ToString();
					rk.SetValue("FCQEditColor",FCQEditColor);
                }
				// Unlike the font step, this conversion has no try of its own: stored text that is
				// not a number makes Convert.ToInt32 throw into the outer catch, which ends the
				// load.
				tbQuery.ForeColor=System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(FCQEditColor));

				// Font name, size and style follow one pattern: each is read as a string and, when
				// absent, written with a default (strFontDefaut, "8", "0") before use.
				FCQEditFont=		(string) rk.GetValue("FCQEditFont");
                if (FCQEditFont==null) 
				{
					rk.SetValue("FCQEditFont",strFontDefaut);
					FCQEditFont=strFontDefaut;
                }
				FCQEditSize=		(string) rk.GetValue("FCQEditSize");
                if (FCQEditSize==null) 
				{
					rk.SetValue("FCQEditSize","8");
					FCQEditSize="8";
                }
				FCQEditStyle=		(string) rk.GetValue("FCQEditStyle");
                if (FCQEditStyle==null) 
				{
					FCQEditStyle="0";
					rk.SetValue("FCQEditStyle",FCQEditStyle);
                }
                try 
				{
					// Style text is a FontStyle flag value: "0" is Regular, "1" Bold and "3" Bold
					// plus Italic. A size that is not a number or not positive throws, and the
					// empty catch leaves the box on its current font.
					tbQuery.Font=new System.Drawing.Font(FCQEditFont,Convert.ToSingle(FCQEditSize),(FontStyle)Convert.ToInt16(FCQEditStyle));
                } 
				catch 
				{
				}


				// Query print settings are only read and defaulted here and are kept in the
				// FCQPrint fields; no control is styled from them.
				FCQPrintColor=		(string) rk.GetValue("FCQPrintColor");
                if (FCQPrintColor==null) 
				{
					FCQPrintColor=System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Blue).ToString();
					rk.SetValue("FCQPrintColor",FCQPrintColor);
                }
				FCQPrintFont=		(string) rk.GetValue("FCQPrintFont");
                if (FCQPrintFont==null) 
				{
					FCQPrintFont=strFontDefaut;
					rk.SetValue("FCQPrintFont",FCQPrintFont);
                }
				FCQPrintSize=		(string) rk.GetValue("FCQPrintSize");
                if (FCQPrintSize==null) 
				{
					FCQPrintSize="8";
					rk.SetValue("FCQPrintSize",FCQPrintSize);
                }
				FCQPrintStyle=		(string) rk.GetValue("FCQPrintStyle");
                if (FCQPrintStyle==null) 
				{
					rk.SetValue("FCQPrintStyle","0");
					FCQPrintStyle="0";
                }
				
				// The result list gets the same colour and font handling as the query box, with
				// its size parsed through double.
				FCREditColor=		(string) rk.GetValue("FCREditColor");
                if (FCREditColor==null) 
				{
					FCREditColor=System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Blue).ToString();
					rk.SetValue("FCREditColor",FCREditColor);
                }
				listboxResult.ForeColor=System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(FCREditColor));
				FCREditFont=		(string) rk.GetValue("FCREditFont");
                if (FCREditFont==null) 
				{
					rk.SetValue("FCREditFont",strFontDefaut);
					FCREditFont=strFontDefaut;
                }
				FCREditSize=		(string) rk.GetValue("FCREditSize");
                if (FCREditSize==null) 
				{
					FCREditSize="8";
					rk.SetValue("FCREditSize",FCREditSize);
                }
				FCREditStyle=		(string) rk.GetValue("FCREditStyle");
                if (FCREditStyle==null) 
				{
					FCREditStyle="0";
					rk.SetValue("FCREditStyle",FCREditStyle);
                }
                try 
				{
					listboxResult.Font=new System.Drawing.Font(FCREditFont,(float)Convert.ToDouble(FCREditSize),(FontStyle)Convert.ToInt16(FCREditStyle));
                } 
				catch 
				{
				}

				// Result print settings, like the query ones, are stored in fields without
				// touching a control.
				FCRPrintColor=		(string) rk.GetValue("FCRPrintColor");
                if (FCRPrintColor==null) 
				{
					FCRPrintColor=System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Blue).ToString();
					rk.SetValue("FCRPrintColor",FCRPrintColor);
                }
				FCRPrintFont=		(string) rk.GetValue("FCRPrintFont");
                if (FCRPrintFont==null) 
				{
					rk.SetValue("FCRPrintFont",strFontDefaut);
					FCRPrintFont=strFontDefaut;
                }
				FCRPrintSize=		(string) rk.GetValue("FCRPrintSize");
                if (FCRPrintSize==null) 
				{
					rk.SetValue("FCRPrintSize","8");
					FCRPrintSize="8";
                }
				FCRPrintStyle=		(string) rk.GetValue("FCRPrintStyle");
                if (FCRPrintStyle==null) 
				{
					rk.SetValue("FCRPrintStyle","0");
					FCRPrintStyle="0";
                }

				// The FCTR and, below, FCC edit and print settings are only read and defaulted
				// here; no control is styled from them in this method.
				FCTREditColor=		(string) rk.GetValue("FCTREditColor");
                if (FCTREditColor==null) 
				{
					FCTREditColor=System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Blue).ToString();
					rk.SetValue("FCTREditColor",FCTREditColor);
                }
				FCTREditFont=		(string) rk.GetValue("FCTREditFont");
                if (FCTREditFont==null) 
				{
					rk.SetValue("FCTREditFont",strFontDefaut);
					FCTREditFont=strFontDefaut;
                }
				FCTREditSize=		(string) rk.GetValue("FCTREditSize");
                if (FCTREditSize==null) 
				{
					FCTREditSize="8";
					rk.SetValue("FCTREditSize",FCTREditSize);
                }
				FCTREditStyle=		(string) rk.GetValue("FCTREditStyle");
                if (FCTREditStyle==null) 
				{
					FCTREditStyle="0";
					rk.SetValue("FCTREditStyle",FCTREditStyle);
                }

				FCTRPrintColor=		(string) rk.GetValue("FCTRPrintColor");
                if (FCTRPrintColor==null) 
				{
					FCTRPrintColor=System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Blue).ToString();
					rk.SetValue("FCTRPrintColor",FCTRPrintColor);
                }
				FCTRPrintFont=		(string) rk.GetValue("FCTRPrintFont");
                if (FCTRPrintFont==null) 
				{
					FCTRPrintFont=strFontDefaut;
					rk.SetValue("FCTRPrintFont",FCTRPrintFont);
                }
				FCTRPrintStyle=		(string) rk.GetValue("FCTRPrintStyle");
                if (FCTRPrintStyle==null) 
				{
					FCTRPrintStyle="0";
					rk.SetValue("FCTRPrintStyle",FCTRPrintStyle);
                }
				FCTRPrintSize=		(string) rk.GetValue("FCTRPrintSize");
                if (FCTRPrintSize==null) 
				{
					FCTRPrintSize="8";
					rk.SetValue("FCTRPrintSize",FCTRPrintSize);
                }
				FCCEditColor=		(string) rk.GetValue("FCCEditColor");
                if (FCCEditColor==null) 
				{
					FCCEditColor=System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Blue).ToString();
					rk.SetValue("FCCEditColor",FCCEditColor);
                }
				FCCEditFont=		(string) rk.GetValue("FCCEditFont");
                if (FCCEditFont==null) 
				{
					FCCEditFont=strFontDefaut;
					rk.SetValue("FCCEditFont",FCCEditFont);
                }
				FCCEditSize=		(string) rk.GetValue("FCCEditSize");
                if (FCCEditSize==null) 
				{
					FCCEditSize="8";
					rk.SetValue("FCCEditSize",FCCEditSize);
                }
				FCCEditStyle=		(string) rk.GetValue("FCCEditStyle");
                if (FCCEditStyle==null) 
				{
					FCCEditStyle="0";
					rk.SetValue("FCCEditStyle",FCCEditStyle);
                }
				FCCPrintColor=		(string) rk.GetValue("FCCPrintColor");
                if (FCCPrintColor==null) 
				{
					FCCPrintColor=System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Blue).ToString();
					rk.SetValue("FCCPrintColor",FCCPrintColor);
                }
				FCCPrintFont=		(string) rk.GetValue("FCCPrintFont");
                if (FCCPrintFont==null) 
				{
					FCCPrintFont=strFontDefaut;
					rk.SetValue("FCCPrintFont",FCCPrintFont);
                }
				FCCPrintSize=		(string) rk.GetValue("FCCPrintSize");
                if (FCCPrintSize==null) 
				{
					FCCPrintSize="8";
					rk.SetValue("FCCPrintSize",FCCPrintSize);
                }
				FCCPrintStyle=		(string) rk.GetValue("FCCPrintStyle");
                if (FCCPrintStyle==null) 
				{
					FCCPrintStyle="0";
					rk.SetValue("FCCPrintStyle",FCCPrintStyle);
                }
				// The FCN settings style tablesView. Colour and font each have their own try, so a
				// bad colour still leaves the font applied, and a bad font still leaves the colour
				// applied.
				FCNEditColor=		(string) rk.GetValue("FCNEditColor");
                if (FCNEditColor==null) 
				{
					FCNEditColor=System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Blue).ToString();
					rk.SetValue("FCNEditColor",FCNEditColor);
                }
				FCNEditFont=		(string) rk.GetValue("FCNEditFont");
                if (FCNEditFont==null) 
				{
					FCNEditFont=strFontDefaut;
					rk.SetValue("FCNEditFont",FCNEditFont);
                }
				FCNEditSize=		(string) rk.GetValue("FCNEditSize");
                if (FCNEditSize==null) 
				{
					FCNEditSize="8";
					rk.SetValue("FCNEditSize",FCNEditSize);
                }
				FCNEditStyle=		(string) rk.GetValue("FCNEditStyle");
                if (FCNEditStyle==null) 
				{
					FCNEditStyle="0";
					rk.SetValue("FCNEditStyle",FCNEditStyle);
                }
                try 
				{
					tablesView.Font=new System.Drawing.Font(FCNEditFont,Convert.ToSingle(FCNEditSize),(FontStyle)Convert.ToInt16(FCNEditStyle));
                } 
				catch 
				{
				}
                try 
				{
					tablesView.ForeColor=System.Drawing.ColorTranslator.FromWin32(Convert.ToInt32(FCNEditColor));
                } 
				catch 
				{
				}

				// Each null check writes a default through CP.EncryptorString and sets the field
				// directly. So login starts as "0", while dsn, pwd and the mail settings start as
				// empty strings even though a single space is stored.
				login=				CP.DescriptorString((byte[]) rk.GetValue("login"));
                if (login==null) 
				{
					rk.SetValue("login",CP.EncryptorString("0"));
                    login="0";
                }
				dsn=				CP.DescriptorString((byte[]) rk.GetValue("dsn"));
				if (dsn==null) 
				{
					rk.SetValue("dsn",CP.EncryptorString(" "));
                    dsn="";
                }
				pwd=				CP.DescriptorString((byte[]) rk.GetValue("pwd"));
				if (pwd==null) 
				{
					rk.SetValue("pwd",CP.EncryptorString(" "));
                    pwd="";
                }
				mailAddress=		CP.DescriptorString((byte[]) rk.GetValue("mailAddress"));
				if (mailAddress==null) 
				{
					rk.SetValue("mailAddress",CP.EncryptorString(" "));
					mailAddress="";
                }
				SMTPServer=			CP.DescriptorString((byte[]) rk.GetValue("SMTPServer"));
				if (SMTPServer==null) 
				{
					rk.SetValue("SMTPServer",CP.EncryptorString(" "));
					SMTPServer="";
                }

				// A numeric setting of 0 counts as unset: a stored "0" is replaced, so
				// formatNumeric becomes 10 and formatText below becomes 30, and both defaults are
				// written back.
				formatNumeric=Convert.ToInt16(CP.DescriptorString((byte[]) rk.GetValue("formatNumeric")));
				if (formatNumeric==0) 
				{
					rk.SetValue("formatNumeric",CP.EncryptorString("10"));
					formatNumeric=10;
                }
				formatText=Convert.ToInt16(CP.DescriptorString((byte[]) rk.GetValue("formatText")));
				if (formatText==0) 
				{
					rk.SetValue("formatText",CP.EncryptorString("30"));
					formatText=30;
                }
				// Export text layout defaults: separator ",", prefix and suffix a single quote,
				// and fixLength and printHeaders "1".
				separator=CP.DescriptorString((byte[]) rk.GetValue("separator"));
				if (separator==null) 
				{
					rk.SetValue("separator",CP.EncryptorString(","));
					separator=",";
                }
				prefix=CP.DescriptorString((byte[]) rk.GetValue("prefix"));
				if (prefix==null) 
				{
					rk.SetValue("prefix",CP.EncryptorString("'"));
					prefix="'";
                }
				suffix=CP.DescriptorString((byte[]) rk.GetValue("suffix"));
				if (suffix==null) 
				{
					rk.SetValue("suffix",CP.EncryptorString("'"));
					suffix="'";
                }
				fixLength=CP.DescriptorString((byte[]) rk.GetValue("fixLength"));
				if (fixLength==null) 
				{
					rk.SetValue("fixLength",CP.EncryptorString("1"));
					fixLength="1";
                }
				printHeaders=CP.DescriptorString((byte[]) rk.GetValue("printHeaders"));
				if (printHeaders==null) 
				{
					rk.SetValue("printHeaders",CP.EncryptorString("1"));
					printHeaders="1";
                }
				beginScript=CP.DescriptorString((byte[]) rk.GetValue("beginScript"));
				if (beginScript==null) 
				{
					rk.SetValue("beginScript",CP.EncryptorString(" "));
					beginScript="";
                }
				// Alignment is stored as plain text, not through CP. Its number maps onto
				// TabAlignment: "0" Top, "1" Bottom, "2" Left, "3" Right. Text that does not
				// convert, or an out-of-range number such as 7 that the setter rejects, is reset
				// to Top, and "0" is written back.
				object obj;
				obj=rk.GetValue("Alignment");
				if (obj==null) 
				{
					tabControl1.Alignment=TabAlignment.Top;
					rk.SetValue("Alignment","0");
				}
                else 
				{
                    try 
					{
						tabControl1.Alignment=(TabAlignment)Convert.ToInt16(rk.GetValue("Alignment"));
                    } 
					catch 
					{
						tabControl1.Alignment=TabAlignment.Top;
						rk.SetValue("Alignment","0");
                    }
                }
				// syntaxAnalysis defaults to "1", separatorRequest to ";" and TIL to "4096"; all
				// three are passed to every Scheduler built below.
				syntaxAnalysis= CP.DescriptorString((byte[]) rk.GetValue("syntaxAnalysis"));
				if (syntaxAnalysis==null) 
				{
					rk.SetValue("syntaxAnalysis",CP.EncryptorString("1"));
					syntaxAnalysis="1";
                }

				separatorRequest= CP.DescriptorString((byte[]) rk.GetValue("separatorRequest"));
				if (separatorRequest==null) 
				{
					rk.SetValue("separatorRequest",CP.EncryptorString(";"));
					separatorRequest=";";
				}

				TIL = CP.DescriptorString((byte[]) rk.GetValue("TIL"));
				if (TIL==null) 
				{
					rk.SetValue("TIL",CP.EncryptorString("4096"));
					TIL="4096";
				}
				// получим имена DSN
                viewDsnName();
                // Runs after dsn, login and pwd are loaded, so it receives the saved connection.
                SetPwdForDsn(dsn,login,pwd);

				// rks is declared outside the try so the finally can close whatever key it holds
				// when the loop ends or throws.
				RegistryKey rks=null;
				try 
				{
					rks=Registry.LocalMachine.OpenSubKey("Software\\SqlTools\\Scheduler",true);
					if(rks==null) 
					{
						rks=Registry.LocalMachine.CreateSubKey("Software\\SqlTools\\Scheduler");
					}
					string[] namesS=rks.GetSubKeyNames();
					// Mono lists subkeys unsorted; sorted, as Windows lists them, a new job (Form4 names
					// it by its time of creation) comes last, as the list rows do.
					Array.Sort(namesS);
					// Width -2 sizes each column to fit its header text.
					listView1.Columns.Add("DNS",-2,HorizontalAlignment.Left);
					listView1.Columns.Add("Time",-2,HorizontalAlignment.Left);
					listView1.Columns.Add("UID",-2,HorizontalAlignment.Left);
					listView1.Columns.Add("Script",-2,HorizontalAlignment.Left);
					listView1.Columns.Add("Result",-2,HorizontalAlignment.Left);
					// itms and scheduler are parallel arrays indexed by sorted key position, so
					// row i of listView1 and scheduler[i] describe the same job.
					ListViewItem[] itms=new ListViewItem[namesS.Length];
					scheduler=new Scheduler[namesS.Length];

					for(int i=0; i<namesS.Length; i++)
					{
						// Each job key is opened writable only after the previous one is closed. A
						// key that fails to open leaves both slots at that index null.
						if (rks!=null) rks.Close();
						rks=Registry.LocalMachine.OpenSubKey("Software\\SqlTools\\Scheduler\\"+namesS[i].Trim(),true);
						if (rks!=null) 
						{
							// A job is checked only when its enable value reads exactly "1"; any
							// other value leaves it unchecked.
							string enable = CP.DescriptorString( (byte[]) rks.GetValue("enable"));
							itms[i]=new ListViewItem(CP.DescriptorString((byte[]) rks.GetValue("dsn")),0);
							if(enable=="1") 
							{
								itms[i].Checked=true;
							}
							else 
							{
								itms[i].Checked=false;
							}
							itms[i].SubItems.Add(CP.DescriptorString((byte[]) rks.GetValue("time")));
							itms[i].SubItems.Add(CP.DescriptorString((byte[]) rks.GetValue("uid")));
							itms[i].SubItems.Add(CP.DescriptorString((byte[]) rks.GetValue("filescript")));
							itms[i].SubItems.Add(CP.DescriptorString((byte[]) rks.GetValue("outscript")));
							// The job's stored time is padded or cut to exactly 10 characters, so
							// "12:30" gains five trailing spaces and a longer value keeps its
							// first 10. The global export and syntax settings are passed with each
							// job, so they must be loaded before this loop.
							scheduler[i]=new Scheduler(
								CP.DescriptorString((byte[]) rks.GetValue("dsn"))
								,CP.DescriptorString((byte[]) rks.GetValue("uid"))
								,CP.DescriptorString((byte[]) rks.GetValue("pwd"))
								,CP.DescriptorString((byte[]) rks.GetValue("filescript"))
								,CP.DescriptorString((byte[]) rks.GetValue("outscript"))
								,CP.DescriptorString((byte[]) rks.GetValue("time")).PadRight(10).Substring(0,10)
								,beginScript
								,formatText
								,formatNumeric
								,prefix
								,suffix
								,separator
								,fixLength
								,printHeaders
								,separatorRequest
								,syntaxAnalysis
								,TIL
								);
						}
					}
					listView1.Items.AddRange(itms);
					// Icons are added in the order disable, enable, error, run, which fixes their
					// indexes 0 to 3 in the small image list used by ImageIndex below.
					ImageList imgL = new ImageList();
					ResourceManager rm = new ResourceManager("SqlTools.SqlTools", System.Reflection.Assembly.GetExecutingAssembly());
					System.Drawing.Icon icon0=(System.Drawing.Icon)rm.GetObject("disable");
					System.Drawing.Icon icon1=(System.Drawing.Icon)rm.GetObject("enable");
					System.Drawing.Icon icon2=(System.Drawing.Icon)rm.GetObject("error");
					System.Drawing.Icon icon3=(System.Drawing.Icon)rm.GetObject("run");
					// The resource sets are released once the four icons have been taken out; the
					// icon objects stay in use.
					rm.ReleaseAllResources();
					imgL.Images.Add(icon0);
					imgL.Images.Add(icon1);
					imgL.Images.Add(icon2);
					imgL.Images.Add(icon3);
					listView1.SmallImageList=imgL;
					// Each row gets the enable or disable icon according to the checked state set
					// in the first loop.
					for(int i=0; i<namesS.Length; i++)
					{
						if(itms[i].Checked)
						{
							listView1.Items[i].ImageIndex=(int)typeIcon.enable;
						}
						else 
						{
							listView1.Items[i].ImageIndex=(int)typeIcon.disable;
						}
					}
					// The questioning thread starts only after the job list and scheduler array
					// are filled, and then the caption names the saved DSN.
					tquestioning=new Thread(new ThreadStart(questioning));
					tquestioning.Start();
					this.Text="Connect to "+dsn;
				}
				catch(OdbcException ft)
				{
					// Only OdbcException is handled here; any other exception passes to the outer
					// catch after the finally has closed rks.
					MessageBox.Show(ft.Message);
				}
				finally 
				{
					// rks points at the last key opened, the root or a job, whose handle is still
					// open; the loop closes each one before the next.
					if(rks!=null)
						rks.Close();
				}
				try 
				{
					// Lines from saveFile are appended to the query box, each ended with CRLF
					// whatever the file used, so the text ends with a line break. A missing or
					// unreadable file is ignored.
					StreamReader myf=new StreamReader(saveFile);
					string str;
					while ((str=myf.ReadLine())!= null) 
					{
						tbQuery.Text+=str+'\r'+'\n';
					}
					myf.Close();
					// With HideSelection false, a selection in the query box stays visible when
					// the box loses focus.
					tbQuery.HideSelection=false;
				}
				catch 
				{
				}	

				testComputer();
				pd=new PrintDocument();
				// timerDSNList runs OnTimedEvent on its own thread and is started as the final
				// step of a successful load.
				timerDSNList=new Thread(new ThreadStart(OnTimedEvent));
				timerDSNList.Start();
				}
			catch(Exception ft)
			{
				// After a fatal getInfo case ErrorClose is set and the application is already
				// exiting, so an error then only calls Exit again instead of showing a message.
				if(!ErrorClose)
					MessageBox.Show(ft.Message);
				else
					Application.Exit();
			}
		}

		private void timerTick(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Looks a DSN name up in the machine-wide list first and falls back to the per-user list.
		/// For a missing name, GetValue returns null and ToString throws; the empty catch absorbs
		/// this and leaves bufV empty. Example: a DSN defined only for the current user yields ""
		/// from HKLM, then its value from HKCU.
		/// </summary>
		private string readDsnValue(string input)
		{
			string bufV="";
			RegistryKey rkl=null;
			try 
			{
				rkl=Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources",true);
				if (rkl!=null) 
				{
					rkl.GetValueNames();
					bufV=rkl.GetValue(input,null).ToString();
				}
			}
			catch 
			{
			}
			finally 
			{
				if(rkl!=null) rkl.Close();
			}
			// A value that is blank or only whitespace counts as not found, so the user key is
			// tried.
			if(bufV!=null && bufV.Trim()!="") return bufV;
			else bufV="";
			rkl=null;
			try 
			{
				rkl=Registry.CurrentUser.OpenSubKey("Software\\ODBC\\ODBC.INI\\ODBC Data Sources",true);
				if (rkl!=null) 
				{
					rkl.GetValueNames();
					bufV=rkl.GetValue(input,null).ToString();
				}

			}
			catch 
			{
			}
			finally 
			{
				if(rkl!=null) rkl.Close();
			}
			// Returns "" when neither key holds the name or neither can be read.
			return bufV;
		}
		/// <summary>
		/// Collects DSN names from the machine key, then the user key, into one array with machine
		/// names first. For example, 3 system and 2 user names give 5 entries, and a name found in
		/// both keys appears twice. Returns null only when neither key could be read; a failed read
		/// of one key just leaves its part out.
		/// </summary>
		private string[] readDsnName()
		{
			string[] dsnAll=null;
			RegistryKey rkl=null;
			try 
			{
				rkl=Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources",true);
				if (rkl!=null) 
				{
					dsnAll=rkl.GetValueNames();
				}
			}
			catch 
			{
			}
			finally 
			{
				if(rkl!=null) rkl.Close();
			}
			string[] dsnCurr=null;
			rkl=null;
			try 
			{
				rkl=Registry.CurrentUser.OpenSubKey("Software\\ODBC\\ODBC.INI\\ODBC Data Sources",true);
				if (rkl!=null) 
				{
					dsnCurr=rkl.GetValueNames();
				}
			}
			catch 
			{
			}
			finally 
			{
				if(rkl!=null) rkl.Close();
			}
			string[] dsn;
			if (dsnAll==null || dsnCurr==null) 
			{
				if (dsnAll==null) 
				{
					if(dsnCurr==null) 
					{
						dsn=null;
					}
					else
					{
						dsn=new string[dsnCurr.Length];
						dsnCurr.CopyTo(dsn,0);
					}
				}
				else
				{
					dsn=new string[dsnAll.Length];
					dsnAll.CopyTo(dsn,0);
				}
			}
			else 
			{
				dsn=new string[dsnAll.Length+dsnCurr.Length];
				dsnAll.CopyTo(dsn,0);
				dsnCurr.CopyTo(dsn,dsnAll.Length);
			}   
			return dsn;
		}
		private void testComputer() 
		{
			string computerName   = SystemInformation.ComputerName;
			string userName = SystemInformation.UserName;
		}

		/// <summary>
		/// Shows the login dialog with the current connection, the merged DSN names and arrDsn.
		/// When login1.exit is true the dialog is only disposed and nothing changes. Otherwise its
		/// values replace the form's fields, the caption is updated, and the new values are saved
		/// and passed to SetPwdForDsn, the same way MainForm_Load applies the stored ones.
		/// </summary>
		private void changeSystemDSNToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try 
			{
				LoginScreen login1=new LoginScreen(dsn,login,pwd
					,readDsnName()
					,arrDsn
					);
				login1.ShowDialog();
				if(!login1.exit) 
				{
					dsn=login1.dsn;
					pwd=login1.pwd;
					login=login1.login;
					arrDsn=login1.arrDsn;
					// The dialog is disposed only after all its values have been copied out.
					login1.Dispose();
					this.Text="Connect to "+dsn;
			
					// rk is reopened writable before saving. All three values are stored
					// encrypted, matching how MainForm_Load reads them.
					rk=Registry.LocalMachine.OpenSubKey("Software\\SqlTools",true);
					rk.SetValue("dsn",CP.EncryptorString(dsn));
					rk.SetValue("login",CP.EncryptorString(login));
					rk.SetValue("pwd",CP.EncryptorString(pwd));
					SetPwdForDsn(dsn,login,pwd);
				}
				else login1.Dispose();
			} 
			catch (Exception ft)
			{
				MessageBox.Show(ft.Message);
			}
		}
	}
}
