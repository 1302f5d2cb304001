/*
 * Builds the pipe-separated filter strings and Open As lists for the file dialogs from the
 * FODStrings resources of the executing assembly. The constructor fills every field once and the
 * properties hand them out afterwards, except that GetDataSaveAsFilters reloads the resources on
 * each call and AllFilters rebuilds its combined string on each call. GetSaveAsFilters picks one
 * of the prebuilt save strings from an element's type.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.SEGuide
{
	public class FODFilters
	{
		/// <summary>
		/// Each builder holds one dialog's entries joined with '|'; nothing appends to them after
		/// construction, and callers only receive ToString copies.
		/// </summary>
		private StringBuilder importDataFilters		= new StringBuilder();
		private StringBuilder openDataFilters		= new StringBuilder();
		private StringBuilder codeFilters			= new StringBuilder();
		private StringBuilder projectOpenFilters	= new StringBuilder();
		private StringBuilder projectSaveFilters	= new StringBuilder();
		private StringBuilder miscellaneousFilters	= new StringBuilder();
		private StringBuilder allFilters			= new StringBuilder();
		private StringBuilder saveAsDataFilters		= new StringBuilder();
		private StringBuilder saveAsNoteFilters		= new StringBuilder();
		private StringBuilder saveAsLogFilters		= new StringBuilder();
		private StringBuilder saveAsCodeFilters		= new StringBuilder();
		private StringBuilder saveAsHtmlResultFilters	= new StringBuilder();
		private StringBuilder saveAsRtfResultFilters	= new StringBuilder();
		private StringBuilder saveAsPdfResultFilters	= new StringBuilder();
		private StringBuilder saveAsXmlResultFilters	= new StringBuilder();
		private StringBuilder saveAsTextResultFilters	= new StringBuilder();
		private StringBuilder saveAsTextFilters			= new StringBuilder();
		/// <summary>
		/// filterAll is the lone All entry used as the fallback of GetSaveAsFilters; the three
		/// arrays hold Open As choices rather than pipe-joined strings.
		/// </summary>
		private string filterAll;
		private string[] allOpenAsFilters;
		private string[] openAsDataFilter;
		private string[] openAsProjectFilter;

		public FODFilters()
		{
			InitializeFilters();
		}

		private void InitializeFilters()
		{
			// A key missing from the resources makes GetString return null, and '|' + null then
			// leaves an empty slot in the list, so every key read here must exist.
			ResourceManager rm = new ResourceManager("GARRETRA.EG.SEGuide.FODStrings", System.Reflection.Assembly.GetExecutingAssembly());
			// initialise the Open Data filter
			openDataFilters.Append(rm.GetString("Filter.GARRETRAData"));
			// Only the first entry of each list is appended bare; each later one carries its own
			// leading '|', so no separator ever trails.
			openDataFilters.Append("|" + rm.GetString("Filter.MSExcel"));
			openDataFilters.Append("|" + rm.GetString("Filter.MSAccess"));
			openDataFilters.Append("|" + rm.GetString("Filter.dBASE"));
			openDataFilters.Append("|" + rm.GetString("Filter.Lotus"));
			openDataFilters.Append("|" + rm.GetString("Filter.Paradox"));
			openDataFilters.Append("|" + rm.GetString("Filter.AllText"));
			openDataFilters.Append("|" + rm.GetString("Filter.HTML"));

			// initialise the Import Data filter
			importDataFilters.Append(rm.GetString("Filter.AllText"));
			importDataFilters.Append("|" + rm.GetString("Filter.MSExcel"));
			importDataFilters.Append("|" + rm.GetString("Filter.MSAccess"));
			importDataFilters.Append("|" + rm.GetString("Filter.dBASE"));
			importDataFilters.Append("|" + rm.GetString("Filter.Lotus"));
			importDataFilters.Append("|" + rm.GetString("Filter.Paradox"));
			importDataFilters.Append("|" + rm.GetString("Filter.HTML"));
			importDataFilters.Append("|" + rm.GetString("Filter.All"));

			// initialise the code filter
			codeFilters.Append(rm.GetString("Filter.GARRETRASource"));

			// initialise the project filter
			projectOpenFilters.Append(rm.GetString("Filter.Project"));
			// Opening also offers the OldProject entry after Project, whereas the save list below
			// holds Project alone.
			projectOpenFilters.Append("|" + rm.GetString("Filter.OldProject"));

			// initialise the project filter
			projectSaveFilters.Append(rm.GetString("Filter.Project"));

			// initialise the All filter
			allFilters.Append(rm.GetString("Filter.All"));

			// initialise the miscellaneous filter
			miscellaneousFilters.Append(rm.GetString("Filter.Vbs"));
			miscellaneousFilters.Append("|" + rm.GetString("Filter.Log"));
			miscellaneousFilters.Append("|" + rm.GetString("Filter.Listing"));

			// initialize some of the saveAs filters as private variables in order 
			//to avoid executing this part of code every time it changes
			//Data filters
			saveAsDataFilters.Append(rm.GetString("Filter.SASV7L"));
			// GetDataSaveAsFilters(true) builds this same sequence; with false it drops the two
			// leading entries.
			saveAsDataFilters.Append("|" + rm.GetString("Filter.SASV6"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.MSExcel"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.MSAccess"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.dBASE"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.Lotus4"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.Lotus3"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.Lotus1"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.Paradox"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.TextCSV"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.Text"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.TextTAB"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.TextSpace"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.HTMOnly"));
			saveAsDataFilters.Append("|" + rm.GetString("Filter.HTMLOnly"));

			//Text filters
			saveAsTextFilters.Append(rm.GetString("Filter.Text"));

			//Note filters
			saveAsNoteFilters.Append(rm.GetString("Filter.Text"));

			//Log filters
			saveAsLogFilters.Append(rm.GetString("Filter.Text"));
			saveAsLogFilters.Append("|" + rm.GetString("Filter.Log"));

			//Code filters
			saveAsCodeFilters.Append(rm.GetString("Filter.GARRETRASource"));

			//Result filters for each type
			saveAsHtmlResultFilters.Append(rm.GetString("Filter.HTMLOnly"));
			saveAsHtmlResultFilters.Append("|" + rm.GetString("Filter.HTMOnly"));
			saveAsRtfResultFilters.Append(rm.GetString("Filter.RichText"));
			saveAsPdfResultFilters.Append(rm.GetString("Filter.PDF"));
			saveAsXmlResultFilters.Append(rm.GetString("Filter.Xml"));
			// ODS text results offer Listing first and then Text; ElementType.TextResult uses
			// saveAsTextFilters instead, which has only the Text entry.
			saveAsTextResultFilters.Append(rm.GetString("Filter.Listing"));
			saveAsTextResultFilters.Append("|" + rm.GetString("Filter.Text"));

			//Open As dialogs filter
			openAsDataFilter = new string[]{rm.GetString("OpenAs.Data")};
			openAsProjectFilter = new string[]{rm.GetString("OpenAs.Project")};
			// Sixteen display strings beginning with OpenAs.Auto, while the data and project
			// arrays each hold a single entry.
			allOpenAsFilters = new string[]{rm.GetString("OpenAs.Auto"), rm.GetString("OpenAs.Code"), 
											   rm.GetString("OpenAs.Data"), rm.GetString("OpenAs.Note"), 
											   rm.GetString("OpenAs.Project"), rm.GetString("OpenAs.Query"),
											   rm.GetString("OpenAs.Text"), rm.GetString("OpenAs.Html"),
											   rm.GetString("OpenAs.Pdf"), rm.GetString("OpenAs.RichText"),
											   rm.GetString("OpenAs.Word"), rm.GetString("OpenAs.PowerPoint"),
											   rm.GetString("OpenAs.Excel"), rm.GetString("OpenAs.Listing"),
											   rm.GetString("OpenAs.Log"), rm.GetString("OpenAs.Vbs")
										   };

			//Filter "All"
			filterAll = rm.GetString("Filter.All");
		}

		/// <summary>
		/// Returns the save filter for an element, resolving a shortcut to the element it refers to
		/// first. Any case not matched falls back to the single All entry. That includes
		/// non-Garretra programs and result types not listed.
		/// </summary>
		public string GetSaveAsFilters(Element element)
		{
			// The shortcut is followed once, so the switch below sees the type of the element it
			// references.
			if(element == null) throw new System.ArgumentNullException("element");
			Element el = element;

			ShortCutToElement shortCut = element as ShortCutToElement;
			if(shortCut != null) el = shortCut.ReferenceElement;

			switch(el.Type)
			{
				case ElementType.Program:
					// A Program that is not a SubmitableElement also breaks out to the fallback.
					SubmitableElement submitableElement = el as SubmitableElement;
					if(submitableElement != null)
					{
						TaskType submitableType = submitableElement.TypeOfTask;
						switch(submitableType)
						{
							case TaskType.Garretra:
								return saveAsCodeFilters.ToString();
							default:
								break;
						}
					}
					break;

				case ElementType.Code:
					return saveAsCodeFilters.ToString();

				case ElementType.Log:
					return saveAsLogFilters.ToString();

				case ElementType.Note:
					return saveAsNoteFilters.ToString();

				case ElementType.Catalog:
				case ElementType.DBMSData:
				case ElementType.LocalData:
				case ElementType.Data:
					return saveAsDataFilters.ToString();

				case ElementType.ODSResult:
					// Example: an ODSResult whose ResultType is Html returns the HTMLOnly and
					// HTMOnly entries joined by '|', the same string that ElementType.HtmlResult
					// returns.
					ODSResult result = el as ODSResult;
					switch(result.ResultType)
					{
						case ODSResult.ODSResultTypes.Html:
							return saveAsHtmlResultFilters.ToString();

						case ODSResult.ODSResultTypes.Text:
							return saveAsTextResultFilters.ToString();

						case ODSResult.ODSResultTypes.Pdf:
							return saveAsPdfResultFilters.ToString();

						case ODSResult.ODSResultTypes.Rtf:
							return saveAsRtfResultFilters.ToString();

						case ODSResult.ODSResultTypes.Xml:
							return saveAsXmlResultFilters.ToString();
					}
					break;

				case ElementType.HtmlResult:
					return saveAsHtmlResultFilters.ToString();

				case ElementType.TextResult:
					return saveAsTextFilters.ToString();
			}

			// otherwise return the default filter
			return filterAll;
		}

	
		/// <summary>
		/// Builds a fresh string on each call with its own ResourceManager; with false the SASV7L
		/// and SASV6 entries are left out and MSExcel comes first.
		/// </summary>
		public string GetDataSaveAsFilters( bool includeGarretraFormats )
		{
			StringBuilder dataFilters = new StringBuilder();
			ResourceManager rm = new ResourceManager("GARRETRA.EG.SEGuide.FODStrings", System.Reflection.Assembly.GetExecutingAssembly());

			if(includeGarretraFormats)
			{
				dataFilters.Append(rm.GetString("Filter.SASV7L"));
				dataFilters.Append("|" + rm.GetString("Filter.SASV6"));
				// The separator after SASV6 is appended on its own so the shared list below can
				// start without one in either case.
				dataFilters.Append("|");
			}

			dataFilters.Append(rm.GetString("Filter.MSExcel"));
			dataFilters.Append("|" + rm.GetString("Filter.MSAccess"));
			dataFilters.Append("|" + rm.GetString("Filter.dBASE"));
			dataFilters.Append("|" + rm.GetString("Filter.Lotus4"));
			dataFilters.Append("|" + rm.GetString("Filter.Lotus3"));
			dataFilters.Append("|" + rm.GetString("Filter.Lotus1"));
			dataFilters.Append("|" + rm.GetString("Filter.Paradox"));
			dataFilters.Append("|" + rm.GetString("Filter.TextCSV"));
			dataFilters.Append("|" + rm.GetString("Filter.Text"));
			dataFilters.Append("|" + rm.GetString("Filter.TextTAB"));
			dataFilters.Append("|" + rm.GetString("Filter.TextSpace"));
			dataFilters.Append("|" + rm.GetString("Filter.HTMOnly"));
			dataFilters.Append("|" + rm.GetString("Filter.HTMLOnly"));

			return dataFilters.ToString();
		}

		public string OpenDataFilters
		{
			get
			{
				return openDataFilters.ToString();
			}
		}

		public string ImportDataFilters
		{
			get
			{
				return importDataFilters.ToString();
			}
		}

		/// <summary>
		/// Returns the stored array itself, so a change one caller makes to it is seen by every
		/// later caller; the same holds for OpenAsDataFilter and OpenAsProjectFilter.
		/// </summary>
		public string[] AllOpenAsFilters
		{
			get
			{
				return allOpenAsFilters;
			}
		}

		public string[] OpenAsDataFilter
		{
			get
			{
				return openAsDataFilter;
			}
		}

		public string[] OpenAsProjectFilter
		{
			get
			{
				return openAsProjectFilter;
			}
		}


		public string CodeFilters
		{
			get
			{
				return codeFilters.ToString();
			}
		}

		public string ProjectOpenFilters
		{
			get
			{
				return projectOpenFilters.ToString();
			}
		}

		public string ProjectSaveFilters
		{
			get
			{
				return projectSaveFilters.ToString();
			}
		}

		/// <summary>
		/// Joins with '|', in this order, the All entry and then the project-open, code, open-data
		/// and miscellaneous lists; the local builder shadows the field of the same name, so
		/// this.allFilters refers to the field.
		/// </summary>
		public string AllFilters
		{
			get
			{
				StringBuilder allFilters = new StringBuilder();
				allFilters.Append(this.allFilters);
				// Concatenating a StringBuilder with a string calls its ToString, so the builders'
				// contents are copied in and the builders stay unchanged.
				allFilters.Append("|" + projectOpenFilters);
				allFilters.Append("|" + codeFilters);
				allFilters.Append("|" + openDataFilters);
				allFilters.Append("|" + miscellaneousFilters);
				return allFilters.ToString();
			}
		}
	}
}
