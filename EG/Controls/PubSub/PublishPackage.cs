using System.Collections;

namespace GARRETRA.EG.Controls.PubSub
{
	/// <summary>
	/// What a Publisher publishes: a title, a description and project elements.
	/// </summary>
	public class PublishPackage
	{
		private object title;
		private string description;
		private ArrayList items = new ArrayList();

		public PublishPackage(string title, string description)
		{
			this.title = title == null ? "" : title;
			this.description = description == null ? "" : description;
		}

		public object Title
		{
			get { return title; }
			set { title = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		// Element items.
		public ArrayList Items
		{
			get { return items; }
		}
	}
}
