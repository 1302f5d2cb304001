/*
 * Task that publishes a package of project elements through a Publisher it owns, with nothing to
 * submit. The publisher's title, description, optional channel and server, and the IDs of the
 * packaged items are saved in a Publisher child element. Loading rebuilds the publisher at once
 * but keeps the item IDs until Resolve, when every element is in the project, and then adds those
 * still found to the package.
 */
using System.Collections;
using System.Xml;
using GARRETRA.EG.Controls.PubSub;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>Publishes a package of project elements with its Publisher; a child of what it publishes.</summary>
	public class PublishAction : SubmitableElement
	{
		private Publisher publisher;
		private ArrayList itemIds;

		internal PublishAction() : base(TaskType.Publish, null, null)
		{
		}

		public PublishAction(string title, string containerId, Publisher publisher) : base(TaskType.Publish, title, containerId)
		{
			this.publisher = publisher;
			// The publisher gets this action as its Owner, here and when it is rebuilt on load.
			publisher.Owner = this;
		}

		public Publisher thePublisher
		{
			get { return publisher; }
		}

		public void Publish()
		{
			publisher.Publish();
		}

		// Publishing writes files here; there is no code to run.
		public override string SubmitString
		{
			// Always empty, and assignments are ignored.
			get { return string.Empty; }
			set { }
		}

		internal override void Resolve(ProjectCollection pc)
		{
			base.Resolve(pc);
			// Nothing to do for an action built in code, which has no stored IDs.
			if (publisher != null && itemIds != null)
			{
				foreach (string id in itemIds)
				{
					Element e = pc.GetElement(id);
					if (e != null)
					{
						// IDs with no matching element are dropped silently.
						publisher.PackageToPublish.Items.Add(e);
					}
				}
				// Cleared so that a second Resolve does not add the items again.
				itemIds = null;
			}
		}

		protected override void WriteProperties(XmlWriter w)
		{
			base.WriteProperties(w);
			if (publisher != null)
			{
				w.WriteStartElement("Publisher");
				w.WriteAttributeString("Title", System.Convert.ToString(publisher.PackageToPublish.Title));
				w.WriteAttributeString("Description", publisher.PackageToPublish.Description);
				// Channel and SDSServer are written only when set, and reading checks
				// HasAttribute, so an unset value is not assigned on load.
				if (publisher.Channel != null) w.WriteAttributeString("Channel", publisher.Channel);
				if (publisher.SDSServer != null) w.WriteAttributeString("SDSServer", publisher.SDSServer);
				ArrayList ids = new ArrayList();
				foreach (Element e in publisher.PackageToPublish.Items)
				{
					ids.Add(e.ID);
				}
				// Items are stored by ID, since the elements themselves are saved in the project's
				// Elements list.
				WriteList(w, "Items", ids);
				w.WriteEndElement();
			}
		}

		protected override void ReadProperties(XmlElement x)
		{
			base.ReadProperties(x);
			XmlElement p = x["Publisher"];
			if (p != null)
			{
				// A missing Title or Description reads as an empty string.
				publisher = new Publisher(p.GetAttribute("Title"), p.GetAttribute("Description"));
				publisher.Owner = this;
				if (p.HasAttribute("Channel")) publisher.Channel = p.GetAttribute("Channel");
				if (p.HasAttribute("SDSServer")) publisher.SDSServer = p.GetAttribute("SDSServer");
				itemIds = ReadList(p, "Items");
			}
		}
	}
}
