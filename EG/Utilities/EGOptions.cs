/*
 * Holds every option as a string in one name-to-value table, which Load fills from options.xml in
 * the application data folder and Save writes back there. The typed properties convert on the way
 * in and out: unset or unparsable values fall back to each property's default, which is not
 * written to the file unless it was set. Every setter goes through SetValue, and only setters that
 * pass an OptionEventType raise OptionEvent, and only when the stored text changes.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;
using GARRETRA.EG.DataAccess.Credentials;
using GARRETRA.EG.ProjectElementViews;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// The user's options, kept in options.xml in the application data folder. Changing an option
	/// the main window reacts to raises OptionEvent.
	/// </summary>
	public class EGOptions
	{
		public const string OptionsFileName = "options.xml";

		public delegate void OptionEventHandler(object sender, OptionEventArgs e);

		public event OptionEventHandler OptionEvent;

		/// <summary>
		/// Maps an option name to its text; names missing from the table read as their defaults.
		/// </summary>
		private Hashtable values = new Hashtable();

		public EGOptions()
		{
		}

		public static string OptionsFile
		{
			get
			{
				return Path.Combine(EGEnvironment.ApplicationDataFolder, OptionsFileName);
			}
		}

		/// <summary>
		/// Reads the saved options; with no file every option keeps its default.
		/// </summary>
		public void Load()
		{
			// Clearing first means a missing file resets all options to their defaults instead of
			// keeping values from an earlier Load.
			values.Clear();
			if (!File.Exists(OptionsFile))
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			// With no resolver, DTDs or external entities named in the file are not fetched while
			// loading.
			doc.XmlResolver = null;
			doc.Load(OptionsFile);
			foreach (XmlElement option in doc.DocumentElement.SelectNodes("Option"))
			{
				// A repeated Name keeps the last value; an Option without attributes is stored
				// under the empty name with an empty value.
				values[option.GetAttribute("Name")] = option.GetAttribute("Value");
			}
		}

		public void Save()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateElement("EGOptions"));
			ArrayList names = new ArrayList(values.Keys);
			// Sorting by name keeps the file's order the same from one save to the next, whatever
			// order the hashtable uses.
			names.Sort();
			foreach (string name in names)
			{
				XmlElement option = doc.CreateElement("Option");
				option.SetAttribute("Name", name);
				option.SetAttribute("Value", (string)values[name]);
				doc.DocumentElement.AppendChild(option);
			}
			// The folder may not exist yet on the first save.
			Directory.CreateDirectory(EGEnvironment.ApplicationDataFolder);
			doc.Save(OptionsFile);
		}

		private string GetValue(string name, string defaultValue)
		{
			// A missing entry or a non-string value gives the default.
			string value = values[name] as string;
			return value == null ? defaultValue : value;
		}

		private bool GetBool(string name, bool defaultValue)
		{
			bool value;
			// bool.TryParse accepts "True" or "false" in any case, as value.ToString() writes
			// them; anything else, such as an empty value from the file, gives the default.
			return bool.TryParse(GetValue(name, null), out value) ? value : defaultValue;
		}

		private object GetEnum(string name, object defaultValue)
		{
			// defaultValue must not be null, because its type chooses the enum. This Enum.Parse is
			// case-sensitive, so "Ask" parses but "ask" falls back to the default.
			string value = GetValue(name, null);
			if (value != null)
			{
				try
				{
					return Enum.Parse(defaultValue.GetType(), value);
				}
				catch (ArgumentException)
				{
				}
			}
			return defaultValue;
		}

		/// <summary>
		/// Stores the value and, when it changed, raises OptionEvent with the given type (if any).
		/// </summary>
		private void SetValue(string name, string value, object eventType)
		{
			// A null is stored as an empty string, so a string option set to null then reads as ""
			// rather than its default; for CultureName that means "" instead of the UI culture's
			// name.
			if (value == null)
			{
				value = string.Empty;
			}
			// String inequality compares the text, so setting the same value again raises no
			// event; a name not yet in the table always counts as changed.
			bool changed = value != values[name] as string;
			values[name] = value;
			// The value is stored before the event is raised, so handlers that read the property
			// see the new value.
			if (changed && eventType != null && OptionEvent != null)
			{
				OptionEvent(this, new OptionEventArgs((OptionEventType)eventType));
			}
		}

		public string CultureName
		{
			get
			{
				// Until it is set, this follows the current UI culture's name, for example
				// "fr-FR".
				return GetValue("CultureName", CultureInfo.CurrentUICulture.Name);
			}
			set
			{
				SetValue("CultureName", value, null);
			}
		}

		public string DefaultServer
		{
			get
			{
				return GetValue("DefaultServer", string.Empty);
			}
			set
			{
				SetValue("DefaultServer", value, OptionEventType.DefaultServer);
			}
		}

		public string ActiveRepository
		{
			get
			{
				return GetValue("ActiveRepository", string.Empty);
			}
			set
			{
				SetValue("ActiveRepository", value, OptionEventType.ActiveRepository);
			}
		}

		public bool TabbedDocuments
		{
			get
			{
				return GetBool("TabbedDocuments", true);
			}
			set
			{
				SetValue("TabbedDocuments", value.ToString(), OptionEventType.TabbedMDITabs);
			}
		}

		public bool ProjectNameInSaveAs
		{
			get
			{
				return GetBool("ProjectNameInSaveAs", false);
			}
			set
			{
				SetValue("ProjectNameInSaveAs", value.ToString(), null);
			}
		}

		public bool ShowTutorialDialog
		{
			get
			{
				return GetBool("ShowTutorialDialog", true);
			}
			set
			{
				SetValue("ShowTutorialDialog", value.ToString(), null);
			}
		}

		public bool AutoTempDataSave
		{
			get
			{
				return GetBool("AutoTempDataSave", false);
			}
			set
			{
				SetValue("AutoTempDataSave", value.ToString(), null);
			}
		}

		public ImportDataPromptType ImportDataPrompt
		{
			get
			{
				return (ImportDataPromptType)GetEnum("ImportDataPrompt", ImportDataPromptType.Ask);
			}
			set
			{
				SetValue("ImportDataPrompt", value.ToString(), null);
			}
		}

		public ReplaceMode ReplaceResults
		{
			get
			{
				return (ReplaceMode)GetEnum("ReplaceResults", ReplaceMode.Prompt);
			}
			set
			{
				SetValue("ReplaceResults", value.ToString(), null);
			}
		}

		public ViewerType HtmlViewer
		{
			get
			{
				return (ViewerType)GetEnum("HtmlViewer", ViewerType.InternalViewer);
			}
			set
			{
				SetValue("HtmlViewer", value.ToString(), null);
			}
		}

		public ViewerType RtfViewer
		{
			get
			{
				return (ViewerType)GetEnum("RtfViewer", ViewerType.InternalViewer);
			}
			set
			{
				SetValue("RtfViewer", value.ToString(), null);
			}
		}

		public ViewerType PdfViewer
		{
			get
			{
				return (ViewerType)GetEnum("PdfViewer", ViewerType.InternalViewer);
			}
			set
			{
				SetValue("PdfViewer", value.ToString(), null);
			}
		}

		public string HtmlPreferredViewerPath
		{
			get
			{
				return GetValue("HtmlPreferredViewerPath", string.Empty);
			}
			set
			{
				SetValue("HtmlPreferredViewerPath", value, null);
			}
		}

		public string RtfPreferredViewerPath
		{
			get
			{
				return GetValue("RtfPreferredViewerPath", string.Empty);
			}
			set
			{
				SetValue("RtfPreferredViewerPath", value, null);
			}
		}

		public string PdfPreferredViewerPath
		{
			get
			{
				return GetValue("PdfPreferredViewerPath", string.Empty);
			}
			set
			{
				SetValue("PdfPreferredViewerPath", value, null);
			}
		}

		public string HtmlStyleCategory
		{
			get
			{
				return GetValue("HtmlStyleCategory", "standard");
			}
			set
			{
				SetValue("HtmlStyleCategory", value, null);
			}
		}

		public string HtmlStyleName
		{
			get
			{
				return GetValue("HtmlStyleName", string.Empty);
			}
			set
			{
				SetValue("HtmlStyleName", value, null);
			}
		}

		public string HtmlStyleUrl
		{
			get
			{
				return GetValue("HtmlStyleUrl", string.Empty);
			}
			set
			{
				SetValue("HtmlStyleUrl", value, null);
			}
		}

		public CredentialPersistMode CredentialPersistMode
		{
			get
			{
				// The default is the enum member whose value is zero.
				return (CredentialPersistMode)GetEnum("CredentialPersistMode", default(CredentialPersistMode));
			}
			set
			{
				SetValue("CredentialPersistMode", value.ToString(), OptionEventType.CredentialsPersist);
			}
		}

		public string CredentialsLocalAlgorithm
		{
			get
			{
				return GetValue("CredentialsLocalAlgorithm", string.Empty);
			}
			set
			{
				SetValue("CredentialsLocalAlgorithm", value, null);
			}
		}

		public string StoredProcessUIDefaults
		{
			get
			{
				return GetValue("StoredProcessUIDefaults", string.Empty);
			}
			set
			{
				SetValue("StoredProcessUIDefaults", value, null);
			}
		}

		public string IntrNetUIDefaults
		{
			get
			{
				return GetValue("IntrNetUIDefaults", string.Empty);
			}
			set
			{
				SetValue("IntrNetUIDefaults", value, null);
			}
		}
	}
}
