/*
 * A text element of type Note whose default file extension is .txt, kept either free-standing or
 * attached to another element.
 */
namespace GARRETRA.EG.ProjectElements
{
	public class Note : TextElement
	{
		internal Note() : base(ElementType.Note, null, null)
		{
		}

		public Note(string label, string container) : base(ElementType.Note, label, container)
		{
		}

		/// <summary>A note attached to an element.</summary>
		public Note(Element attachTo, string label, string container) : base(ElementType.Note, label, container)
		{
			// Parent holds the owner's ID, so deleting that element also deletes this note.
			Parent = attachTo.ID;
		}

		public override string DefaultExtension
		{
			get { return ".txt"; }
		}
	}
}
