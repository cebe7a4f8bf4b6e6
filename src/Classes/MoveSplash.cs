/*
 * Slides a splash form over a main form on the calling thread, pausing with Thread.Sleep between
 * steps. MoveSplash1 moves the splash left along the parent's top edge, then up, hides it and
 * reloads the parent's icon from an embedded resource. The constructor only shows the splash at
 * the parent's corner for one second.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using SqlTools.WindowsForms;

namespace SqlTools.Classes
{
    class MoveSplash
    {

        public void MoveSplash1(Splash splash1, MainForm parentForm)
        {
            parentForm.ShowIcon = false;

            int delt = 5;
            splash1.Show();
            parentForm.Activate();

            int j;
            // The splash starts 25 px left of the parent's right edge and moves 5 px per step
            // until its X is at or left of the parent's X.
            int i = parentForm.Location.X + parentForm.Width - 25;
            do
            {
                i = i - 5;
                splash1.Location = new Point(i, parentForm.Location.Y + delt);
                Thread.Sleep(1);
            }
            while (splash1.Location.X > parentForm.Location.X);
            Thread.Sleep(100);
            j = parentForm.Location.Y + delt;
            do
            {
                // Because j is post-decremented, the splash is placed at Y+5, then Y+4, then Y+3,
                // and the loop ends after that third step.
                splash1.Location = new Point(parentForm.Location.X, j--);
                Thread.Sleep(15);
            }
            while (splash1.Location.Y > parentForm.Location.Y + 3);
            splash1.Hide();
            try{parentForm.Icon = new Icon(this.GetType().Module.Assembly.GetManifestResourceStream("SqlTools.Ico.edit.ico"));}
			catch(Exception ex){System.Windows.Forms.MessageBox.Show(ex.Message);}
            parentForm.ShowIcon = true;

        }

        public MoveSplash(Splash splash1, MainForm parentForm)
        {

            splash1.Location = new Point(parentForm.Location.X, parentForm.Location.Y);
            splash1.Show();
            Thread.Sleep(1000);
            splash1.Hide();
            parentForm.Activate();
        }
    }
}
