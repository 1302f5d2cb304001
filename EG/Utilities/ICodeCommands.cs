/*
 * Code editor commands: abbreviations, macros, running the selection and folding. Each action
 * except ExpandAll and CollapseAll has a Can property to test first.
 */
namespace GARRETRA.EG.Utilities
{
	public interface ICodeCommands
	{
		bool CanAddAbbreviation { get; }
		bool CanRecordNewMacro { get; }
		bool CanStopRecordingMacro { get; }
		bool CanRunMacro { get; }
		bool CanShowMacros { get; }
		bool CanRunSelection { get; }
		string RunSelection { get; }
		void AddAbbreviation();
		void RecordNewMacro();
		void StopRecordingMacro();
		void RunMacro();
		void ShowMacros();
		void ExpandAll();
		void CollapseAll();
	}
}
