/*
 * A ListView with double buffering turned on that also raises EnterKeyPress, after normal key
 * handling, whenever a carriage-return key character arrives.
 */
using System.Windows.Forms;


namespace Branevik.Gui {

	public class DoubleBufferedListView : ListView {
		public event KeyPressEventHandler EnterKeyPress;
		
		protected override void OnKeyPress(KeyPressEventArgs e) {
			base.OnKeyPress(e);
			
			if (this.EnterKeyPress != null && e.KeyChar == '\r') {
				this.EnterKeyPress(this, e);
			}
		}
		
		public DoubleBufferedListView() {
			this.DoubleBuffered = true;
		}
	}
}
