/*
 * Wraps a DmBridge to test and copy a data set from a source path to a destination path;
 * SourcePath must be set before any getter or Copy, because only its setter creates the bridge.
 */
using GARRETRA.EG.DataAccess.DmBridgeToCom;
using GARRETRA.EG.Utilities;
using GARRETRA.EG.SDS.Model;

namespace GARRETRA.EG.SEGuide
{
	public class DatasetCopy : IDatasetCopy
	{
		private DmBridge m_DM;	
		private string m_SrcPath;
		private string m_DestPath;

		public DatasetCopy()
		{
		}

		public string SourcePath
		{
			set
			{
				m_SrcPath = value;
				m_DM = new DmBridge();
				m_DM.ActiveDataSource = value; 
			}
		}

		public string DestPath
		{
			set
			{
				m_DestPath = value;
			}
		}

		public string TableName
		{
			get
			{
				return m_DM.TableName;
			}
		}

		public bool IsData
		{
			get
			{
				return DmBridge.IsADataFile(m_SrcPath);
			}
		}

		public bool Exists
		{
			get
			{
				// Exists is true only for result code 2 of IsFileUsed and InUse only for code 1;
				// any other code makes both false.
				int ret = m_DM.GetSASDMUtil().IsFileUsed(m_DM, m_DestPath);
				return ret == 2;
			}
		}

		public bool InUse
		{
			get
			{
				int ret = m_DM.GetSASDMUtil().IsFileUsed(m_DM, m_DestPath);
				return ret == 1;
			}
		}

		public void Copy()
		{
			string str = null;
			m_DM.GetSASDMUtil().CopyDataSet2(m_DM, m_DestPath, out str);
		}
	}
}
