/*
 * A TextBox that makes itself read-only once its window handle exists and resets its background to
 * white whenever ReadOnly changes, instead of the usual grey.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace CatChecker.Library
{
    public class ReadOnlyTextBox : TextBox
    {
        public ReadOnlyTextBox()
        {          
            this.ReadOnlyChanged +=new EventHandler(me_ReadOnlyChanged);
            this.HandleCreated +=new EventHandler(me_setReadOnly);
        }

        protected void me_setReadOnly(object sender, EventArgs e)
        {
            this.ReadOnly = true;
        }

        protected void me_ReadOnlyChanged(object sender, EventArgs e)
        {
            this.BackColor = Color.White;
        }
    }
}
