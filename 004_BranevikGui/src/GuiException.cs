using System;

namespace Branevik.Gui {

	/// <summary>
	/// Base of the exceptions thrown by Branevik.Gui.
	/// </summary>
	public class GuiException : ApplicationException {
		public GuiException() : base() {}

		public GuiException(string message) : base(message) {}
	}

	/// <summary>
	/// Thrown when a threaded retriever is misused, such as executed twice.
	/// </summary>
	public class ThreadedOperationException : GuiException {
		public ThreadedOperationException(string message) : base(message) {}
	}
}
