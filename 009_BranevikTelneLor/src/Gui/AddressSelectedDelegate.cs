/*
 * Handler signature for an event raised when an address is selected.
 */
using System;

namespace Branevik.TelneLor.Gui
{
    public delegate void AddressSelectedDelegate(object sender, EventArgs e);
}
