using System;

namespace NCrypt
{
	/// <summary>
	/// The text before the last undoable command
	/// </summary>
	public class UndoBuffer
	{
		private string buffer = "";

		public string Buffer
		{
			get { return buffer; }
			set { buffer = value; }
		}

		public bool CanUndo
		{
			get { return buffer.Length > 0; }
		}
	}
}
