using System;
using System.Collections;
using System.Windows.Forms;
namespace SqlTools
{
	/// <summary>
	/// Compares objects case-insensitively in reverse order.
	/// </summary>
	public class myReverserClass: IComparer 
	{
		/// <summary>
		/// The arguments are swapped, so the order is descending and ignores case.
		/// </summary>
		int IComparer.Compare( Object x, Object y ) 
		{
			return( (new CaseInsensitiveComparer()).Compare( y, x ) );
		}
	}
}
