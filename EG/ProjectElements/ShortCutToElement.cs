/*
 * Points at another element, takes that element's label when created and shows its text. Saving
 * writes only the target's ID. After loading, Resolve looks that ID up in the project to restore
 * the reference.
 */
using System.Xml;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>Shows an element in another process flow.</summary>
	public class ShortCutToElement : Element
	{
		private Element referenceElement;
		/// <summary>
		/// The ID read from the project file; Resolve replaces it with the element and then clears
		/// it.
		/// </summary>
		private string referenceId;

		internal ShortCutToElement() : base(ElementType.ShortCutToElement, null, null)
		{
		}

		public ShortCutToElement(Element reference, string container) : base(ElementType.ShortCutToElement, reference.Label, container)
		{
			referenceElement = reference;
		}

		public Element ReferenceElement
		{
			get { return referenceElement; }
			set
			{
				referenceElement = value;
				Modified();
			}
		}

		public override string GetText()
		{
			return referenceElement == null ? null : referenceElement.GetText();
		}

		internal override void Resolve(ProjectCollection pc)
		{
			if (referenceId != null)
			{
				referenceElement = pc.GetElement(referenceId);
				referenceId = null;
			}
		}

		protected override void WriteProperties(XmlWriter w)
		{
			if (referenceElement != null)
			{
				WriteValue(w, "Reference", referenceElement.ID);
			}
		}

		protected override void ReadProperties(XmlElement x)
		{
			referenceId = ReadValue(x, "Reference");
		}
	}
}
