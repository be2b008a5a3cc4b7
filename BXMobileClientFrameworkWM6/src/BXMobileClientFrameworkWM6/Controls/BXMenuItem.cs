/*
 * A menu item that carries an integer ID alongside the standard MenuItem behaviour.
 */
using System.Windows.Forms;


namespace BXMobileClientFrameworkWM6.Controls
{
    public class BXMenuItem : MenuItem
    {
        int myID;

        public int ID
        {
            get { return myID; }
            set { myID = value; }
        }

    }
}
