using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.Utilities;

namespace GARRETRA.EG.ProjectElements
{
	/// <summary>
	/// A data set or table, kept by its location: a local data file, "file|table" for a table
	/// in a multi-table file, a server name garretra://server/LIBRARY/MEMBER, or an
	/// "ODBC;..." / "OLEDB:..." connection with its table. The rows are read through the
	/// DmBridge data model.
	/// </summary>
	public class Data : Element, ICanBeInputData, ISaveable, IExportable
	{
		internal const string ServerPrefix = "garretra://";

		private string path;
		private string server;
		private string library;
		private string member;
		private string tableName;
		private bool isNewData;
		private ArrayList shortCuts = new ArrayList();
		private ArrayList outputData = new ArrayList();
		private DmBridge dataModel;

		internal Data() : base(ElementType.Data, null, null)
		{
		}

		/// <summary>A new data set in the WORK library of the server.</summary>
		public Data(string server, ProjectCollection project, string label) : base(ElementType.Data, label, null)
		{
			SetServerName(ServerPrefix + server + "/WORK/" + label);
		}

		public Data(string label, GARRETRA.EG.SDS.Model.OpenName openName) : base(ElementType.Data, label, null)
		{
			SetServerName(openName.ToString());
		}

		public Data(GARRETRA.EG.SDS.Model.OpenName openName) : base(ElementType.Data, null, null)
		{
			SetServerName(openName.ToString());
			SetLabel(member != null ? member : tableName != null ? tableName : System.IO.Path.GetFileNameWithoutExtension(path));
		}

		/// <param name="path">file path or connection string</param>
		/// <param name="member">short name of the data, or null</param>
		/// <param name="library">library the data is in, or empty</param>
		/// <param name="tableName">table inside the file or database, or empty</param>
		public Data(string path, string member, string library, string tableName) : base(ElementType.Data, null, null)
		{
			this.path = path;
			this.member = member;
			this.library = library == null || library.Length == 0 ? null : library;
			this.tableName = tableName;
			string label = member;
			if (label == null || label.Length == 0)
			{
				label = tableName;
			}
			if (label == null || label.Length == 0)
			{
				label = System.IO.Path.GetFileNameWithoutExtension(path);
			}
			SetLabel(label);
		}

		// Takes server, library and member from a garretra://server/LIBRARY/MEMBER name, and the
		// table from "name|table".
		private void SetServerName(string name)
		{
			int bar = name.IndexOf('|');
			path = bar < 0 ? name : name.Substring(0, bar);
			tableName = bar < 0 ? null : name.Substring(bar + 1);
			if (path.StartsWith(ServerPrefix, StringComparison.OrdinalIgnoreCase))
			{
				string[] parts = path.Substring(ServerPrefix.Length).Split('/');
				server = parts[0];
				if (parts.Length == 3 && parts[2].IndexOf('.') < 0)
				{
					library = parts[1];
					member = parts[2];
				}
			}
		}

		internal void SetLocation(Data other)
		{
			path = other.path;
			server = other.server;
			library = other.library;
			member = other.member;
			tableName = other.tableName;
			CloseAccessor();
		}

		public string Path
		{
			get { return path; }
		}

		/// <summary>What DmBridge opens: the path, with "|table" for a table inside it.</summary>
		public string Location
		{
			get
			{
				if (tableName != null && tableName.Length > 0 && path.IndexOf('|') < 0)
				{
					return path + "|" + tableName;
				}
				return path;
			}
		}

		public string Server
		{
			get { return server; }
			set
			{
				server = value;
				Modified();
			}
		}

		public string Library
		{
			get { return library; }
		}

		public string Member
		{
			get { return member; }
		}

		public string TableName
		{
			get { return tableName; }
		}

		public bool IsNewData
		{
			get { return isNewData; }
			set { isNewData = value; }
		}

		/// <summary>Data in the WORK library lasts only as long as the server session.</summary>
		public bool IsTemporary
		{
			get { return string.Compare(library, "WORK", true, CultureInfo.InvariantCulture) == 0; }
		}

		#region Shortcuts and output data

		public ArrayList ShortCutElements
		{
			get { return shortCuts; }
		}

		public void AddShortCut(ShortCutToData shortCut, ProjectCollection project)
		{
			if (!shortCuts.Contains(shortCut))
			{
				shortCuts.Add(shortCut);
			}
		}

		public void RemoveShortCut(ShortCutToData shortCut)
		{
			shortCuts.Remove(shortCut);
		}

		/// <summary>IDs of the OutputData items of tasks that wrote this data.</summary>
		public ArrayList OutputData
		{
			get { return outputData; }
		}

		public void AddOutputData(OutputData output, ProjectCollection project)
		{
			if (!outputData.Contains(output.ID))
			{
				outputData.Add(output.ID);
			}
		}

		public void RemoveOutputData(OutputData output)
		{
			outputData.Remove(output.ID);
		}

		#endregion

		#region ICanBeInputData

		public bool IsSameData(ICanBeInputData other)
		{
			if (other is ShortCutToData)
			{
				other = ((ShortCutToData)other).ReferenceElement as ICanBeInputData;
			}
			else if (other is OutputData)
			{
				other = ((OutputData)other).DataSet;
			}
			return IsSameData(other as Data);
		}

		public bool IsSameData(Data other)
		{
			return other != null && string.Compare(Location, other.Location, true, CultureInfo.InvariantCulture) == 0;
		}

		public bool IsSameData(string server, string library, string member)
		{
			return string.Compare(this.library, library, true, CultureInfo.InvariantCulture) == 0
				&& string.Compare(this.member, member, true, CultureInfo.InvariantCulture) == 0
				&& (server == null || this.server == null || string.Compare(this.server, server, true, CultureInfo.InvariantCulture) == 0);
		}

		/// <summary>False if the data is a local file that is not there.</summary>
		public bool ProtectAccessor()
		{
			string file = path.Split('|')[0];
			if (file.StartsWith(ServerPrefix, StringComparison.OrdinalIgnoreCase)
				|| file.StartsWith("ODBC;", StringComparison.OrdinalIgnoreCase)
				|| file.StartsWith("OLEDB:", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			return File.Exists(file);
		}

		/// <summary>The data model (a DmBridge) opened on this data; made on first use.</summary>
		public object DataModel
		{
			get
			{
				if (dataModel == null)
				{
					dataModel = ProjectCollection.DataModelFactory != null ? ProjectCollection.DataModelFactory.CreateDataModel() : new DmBridge();
					dataModel.ActiveDataSource = Location;
				}
				return dataModel;
			}
		}

		/// <summary>Drops the data model, so that the next use opens the data again.</summary>
		public bool CloseAccessor()
		{
			dataModel = null;
			return true;
		}

		#endregion

		#region ISaveable, IExportable

		// Edited rows are written by the data view, which the main window flushes before Save.
		public bool CanSave
		{
			get { return true; }
		}

		public bool Save()
		{
			return true;
		}

		public bool CanSaveAs
		{
			get { return true; }
		}

		public bool SaveAs(string path)
		{
			Export(path);
			return true;
		}

		public bool CanSaveInProject
		{
			get { return false; }
		}

		public void SaveInProject()
		{
		}

		public string DefaultExtension
		{
			get { return ".gds"; }
		}

		public string DefaultFileName
		{
			get { return MakeFileName(member != null && member.Length > 0 ? member : Label); }
		}

		/// <summary>Writes the rows to a file; its extension decides the format.</summary>
		public void Export(string path)
		{
			DmBridge bridge = (DmBridge)DataModel;
			// Data made with File > New > Data is an empty table until its view first keeps rows.
			if (isNewData)
			{
				try
				{
					bridge.ReadTable();
				}
				catch (FileNotFoundException)
				{
					bridge.WriteTable(new System.Data.DataTable(Label));
				}
			}
			bridge.SaveAs(path);
		}

		#endregion

		protected override string GetSendFile(string folder, string host)
		{
			return ExportCopy(folder, host);
		}

		// Word gets the rows as tab-separated text, Excel and mail as CSV.
		internal string ExportCopy(string folder, string host)
		{
			string file = System.IO.Path.Combine(folder, DefaultFileName + (host == "Word" ? ".txt" : ".csv"));
			Export(file);
			return file;
		}

		protected override void WriteProperties(XmlWriter w)
		{
			WriteValue(w, "Path", path);
			WriteValue(w, "Server", server);
			WriteValue(w, "Library", library);
			WriteValue(w, "Member", member);
			WriteValue(w, "TableName", tableName);
		}

		protected override void ReadProperties(XmlElement x)
		{
			path = ReadValue(x, "Path");
			server = ReadValue(x, "Server");
			library = ReadValue(x, "Library");
			member = ReadValue(x, "Member");
			tableName = ReadValue(x, "TableName");
		}
	}
}
