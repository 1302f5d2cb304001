using System;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// A message one instance of the program sent another through DMR.
	/// </summary>
	public class DMRMessage
	{
		private int id;
		private string text;

		public DMRMessage(int id, string text)
		{
			this.id = id;
			this.text = text;
		}

		public int ID
		{
			get
			{
				return id;
			}
		}

		public string Text
		{
			get
			{
				return text;
			}
		}
	}
}
