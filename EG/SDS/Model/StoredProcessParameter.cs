namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// A prompt of a stored process; Value is what the user entered before a run.
	/// </summary>
	public class StoredProcessParameter
	{
		private string name;
		private string label;
		private string defaultValue;
		private string value;

		public StoredProcessParameter(string name, string label, string defaultValue)
		{
			this.name = name;
			this.label = label == null || label.Length == 0 ? name : label;
			this.defaultValue = defaultValue == null ? string.Empty : defaultValue;
			this.value = this.defaultValue;
		}

		public string Name
		{
			get { return name; }
		}

		public string Label
		{
			get { return label; }
		}

		public string DefaultValue
		{
			get { return defaultValue; }
		}

		public string Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}
}
