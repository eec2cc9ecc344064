/*
 * Click handler signature with the same parameters as the standard EventHandler.
 */
using System;
using System.Windows.Forms;

namespace XTerminal.Main.ListBox
{
    public delegate void OnItemClickEventHandler(object sender, EventArgs e);

}
