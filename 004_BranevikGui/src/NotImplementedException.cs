/*
 * A GuiException subtype with only a default constructor and a message constructor.
 */
using System;


namespace Branevik.Gui {
	
	public class NotImplementedException : GuiException {
		public NotImplementedException() : base() {}
		
		public NotImplementedException(string message) : base(message) {}
	}

}
