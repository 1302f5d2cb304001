/*
 * Keeps an ordered list of element IDs and an optional style, saved in the project file as an
 * Items list and a Style element with Name, URL and Category attributes. GetText looks each ID up
 * in the project and joins the texts of those that have any, and Clone and Rollback let an editor
 * take a snapshot of items, style and label and put it back later.
 */
using System.Collections;
using System.Text;
using System.Xml;
using GARRETRA.EG.Controls.StyleEditor;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>A document made of project elements (Items: their IDs, in order) in an HTML style.</summary>
	public class DocBuilderElement : Element
	{
		private ArrayList items = new ArrayList();
		private StyleInfo style;

		internal DocBuilderElement() : base(ElementType.DocBuilderElement, null, null)
		{
		}

		public DocBuilderElement(string title, ProjectCollection project) : base(ElementType.DocBuilderElement, title, project == null ? null : project.ID)
		{
		}

		public ArrayList Items
		{
			get { return items; }
		}

		public StyleInfo Style
		{
			get { return style; }
			set
			{
				style = value;
				Modified();
			}
		}

		/// <summary>A copy of the document's content, for Rollback.</summary>
		public object Clone()
		{
			// MemberwiseClone would share the items list with the original, so the copy gets its
			// own list; the style object stays shared.
			DocBuilderElement copy = (DocBuilderElement)MemberwiseClone();
			copy.items = new ArrayList(items);
			return copy;
		}

		public void Rollback(DocBuilderElement copy)
		{
			// The list is copied again so that later edits here do not change the snapshot.
			// Rollback does not call Modified.
			items = new ArrayList(copy.items);
			style = copy.style;
			SetLabel(copy.Label);
		}

		/// <summary>The items' texts under their names.</summary>
		public override string GetText()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(Label);
			foreach (string id in items)
			{
				// An ID not found in the project, or an element whose GetText is null, is skipped
				// with no heading; without a project only the label is written.
				Element e = ProjectCollection == null ? null : ProjectCollection.GetElement(id);
				string text = e == null ? null : e.GetText();
				if (text != null)
				{
					sb.AppendLine();
					sb.AppendLine(e.ParentedLabel);
					sb.AppendLine(text);
				}
			}
			return sb.ToString();
		}

		protected override void WriteProperties(XmlWriter w)
		{
			WriteList(w, "Items", items);
			if (style != null)
			{
				w.WriteStartElement("Style");
				w.WriteAttributeString("Name", style.Name);
				w.WriteAttributeString("URL", style.URL);
				w.WriteAttributeString("Category", style.Category.ToString());
				w.WriteEndElement();
			}
		}

		protected override void ReadProperties(XmlElement x)
		{
			items = ReadList(x, "Items");
			XmlElement s = x["Style"];
			if (s != null)
			{
				// Category must be a name of StyleFinder.eCategory, or Enum.Parse throws.
				style = new StyleInfo(s.GetAttribute("Name"), s.GetAttribute("URL"),
					(StyleFinder.eCategory)System.Enum.Parse(typeof(StyleFinder.eCategory), s.GetAttribute("Category")));
			}
		}
	}
}
