using System;
using System.Collections;
using System.IO;
using System.Text;
using GARRETRA.EG.ProjectElements;

namespace GARRETRA.EG.Controls.PubSub
{
	/// <summary>
	/// Publishes a package of project elements to a channel of the metadata server: each element is
	/// written to the package's folder in the channel's folder as its export, its file or its text,
	/// and LogText records what was done.
	/// </summary>
	public class Publisher
	{
		private PublishPackage package;
		private string sdsServer;
		private string channel;
		private Element owner;
		private StringBuilder log = new StringBuilder();

		public Publisher(string title, string description)
		{
			package = new PublishPackage(title, description);
		}

		public PublishPackage PackageToPublish
		{
			get { return package; }
		}

		// The server the package is published for; the publish action takes it as its server.
		public string SDSServer
		{
			get { return sdsServer; }
			set { sdsServer = value; }
		}

		public string Channel
		{
			get { return channel; }
			set { channel = value; }
		}

		// The publish action this publisher belongs to.
		public Element Owner
		{
			get { return owner; }
			set { owner = value; }
		}

		public ProjectCollection Project
		{
			get
			{
				if (owner != null && owner.ProjectCollection != null)
				{
					return owner.ProjectCollection;
				}
				foreach (Element e in package.Items)
				{
					if (e.ProjectCollection != null)
					{
						return e.ProjectCollection;
					}
				}
				return null;
			}
		}

		// Publishing writes local files, so no job on a server is needed.
		public bool IsSubmittable
		{
			get { return false; }
		}

		public string LogText
		{
			get { return log.ToString(); }
		}

		// Drops items that have left the project since they were added.
		public void PrepareForPublish()
		{
			for (int i = package.Items.Count - 1; i >= 0; i--)
			{
				Element e = (Element)package.Items[i];
				if (e.IsDisposed || e.ProjectCollection == null)
				{
					package.Items.RemoveAt(i);
				}
			}
		}

		public void Publish()
		{
			if (channel == null || channel.Length == 0)
			{
				throw new InvalidOperationException("No channel is chosen for \"" + package.Title + "\".");
			}
			PrepareForPublish();
			string destination = Path.Combine(GARRETRA.EG.SDS.Model.Broker.Metadata().ChannelPath(channel), SafeName(null, package.Title.ToString()));
			Directory.CreateDirectory(destination);
			log.Length = 0;
			log.AppendLine("Publishing \"" + package.Title + "\" to channel " + channel + " (" + destination + ") at " + DateTime.Now);
			if (package.Description.Length > 0)
			{
				log.AppendLine(package.Description);
			}
			int count = 0;
			foreach (Element e in package.Items)
			{
				string written = PublishElement(e, destination);
				if (written != null)
				{
					count++;
					log.AppendLine("  " + e.Label + ": " + written);
				}
				else
				{
					log.AppendLine("  " + e.Label + ": nothing to publish");
				}
			}
			log.AppendLine(count + " of " + package.Items.Count + " items published.");
		}

		private static string PublishElement(Element e, string destination)
		{
			IExportable exportable = e as IExportable;
			if (exportable != null)
			{
				string path = Path.Combine(destination, SafeName(exportable.DefaultFileName, e.Label) + exportable.DefaultExtension);
				exportable.Export(path);
				return path;
			}
			IFileElement file = e as IFileElement;
			if (file != null && file.LocalFilePath != null && File.Exists(file.LocalFilePath))
			{
				string path = Path.Combine(destination, Path.GetFileName(file.LocalFilePath));
				File.Copy(file.LocalFilePath, path, true);
				return path;
			}
			string text = e.GetText();
			if (text != null)
			{
				string path = Path.Combine(destination, SafeName(null, e.Label) + ".txt");
				File.WriteAllText(path, text);
				return path;
			}
			return null;
		}

		private static string SafeName(string name, string fallback)
		{
			if (name == null || name.Length == 0)
			{
				name = fallback;
			}
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				name = name.Replace(c, '_');
			}
			return name;
		}
	}
}
