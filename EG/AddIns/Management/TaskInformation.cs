/*
 * Maps the CLSIDs of the shipped tasks to the Tasks enum by position. The string at index i in
 * clsids stands for the Tasks value i + 1, because Unknown takes 0.
 */
using System;

namespace GARRETRA.EG.AddIns.Management
{
	/// <summary>
	/// The tasks shipped with the program; every other CLSID is an add-in.
	/// </summary>
	public class TaskInformation
	{
		public enum Tasks
		{
			Unknown,
			ImportData,
			SortData,
			Transpose,
			ListData,
			SummaryStatistics,
			OneWayFrequencies,
			BarChart,
			LinePlot,
			PieChart,
			Correlations,
			LinearRegression,
			TTest
		}

		/// <summary>
		/// Must stay in the same order as Tasks after Unknown. The strings are upper-case so that
		/// the upper-cased lookup can match them.
		/// </summary>
		private static readonly string[] clsids = new string[]
		{
			"4D21EAAE-0261-407D-A753-E31808B33896",
			"7A73E098-AE13-4751-AACB-5683C6A6E10C",
			"7367890F-382E-4CAB-949D-65C71EDFDBFE",
			"68C8EDCC-4BDF-4648-B91C-68D3DBD12C03",
			"79EBBB37-9BB5-4E3C-B294-169D7927D01C",
			"D610E178-292A-4D7C-98C6-09D2262E11C0",
			"F0A537C9-83F6-4235-92D5-9EBC6E045C64",
			"BBDAA3B7-3F23-4597-9280-27326252DABF",
			"789DD895-F561-4E4D-BB46-4AB03D2CFC4E",
			"F1E5E414-6945-4D57-BB0E-5ED08417498C",
			"868A3CDB-2078-4617-8692-4D4AC51E3946",
			"D24EF985-17C1-4D45-9EFB-70C1675CB2C7"
		};

		public static Tasks TaskFromGUID(string clsid)
		{
			if (clsid != null)
			{
				// Braces and case are normalized, so "{...}" in lower case still matches.
				string id = clsid.Trim('{', '}').ToUpper();
				for (int i = 0; i < clsids.Length; i++)
				{
					if (clsids[i] == id)
					{
						// Index 0 yields (Tasks)1, which is ImportData.
						return (Tasks)(i + 1);
					}
				}
			}
			return Tasks.Unknown;
		}
	}
}
