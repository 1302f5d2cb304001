/*
 * Property dialog of a project: file, item count, default server, repository, unsaved changes and
 * read-only state with its reason.
 */
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements.Forms
{
	public class ProjectPropForm : ElementPropForm
	{
		public ProjectPropForm(Element element, EGOptions options) : base(element, options)
		{
		}

		protected override void AddProperties()
		{
			// A project replaces the base rows entirely, while any other element falls back to
			// them.
			ProjectCollection project = Element as ProjectCollection;
			if (project == null)
			{
				base.AddProperties();
				return;
			}
			AddProperty("File", project.FileName);
			AddProperty("Items", project.GetElementList().Count);
			AddProperty("Default server", project.DefaultServer);
			AddProperty("Repository", project.Repository);
			AddProperty("Changed since saved", project.IsDirty ? "yes" : "no");
			AddProperty("Read-only", project.IsReadOnly ? "yes (" + project.ReadOnlyReason + ")" : "no");
		}
	}
}
