using System;
using System.Collections;
using System.Threading;

namespace GARRETRA.EG.SDS.Model
{
	/// <summary>
	/// The objects inside a folder (or the servers, binders...), read from the metadata server
	/// when first used and again on each refresh.
	/// </summary>
	public class Collection : Base, IEnumerable
	{
		public delegate ArrayList Loader();

		private Loader loader;
		private ArrayList items;
		private Exception error;
		private object sync = new object();

		public event AsyncCompleteDelegate OnAsyncComplete;

		public Collection(string openName, string name, Loader loader) : base(openName, name, eNodeType.Folder)
		{
			this.loader = loader;
		}

		private ArrayList Items
		{
			get
			{
				lock (sync)
				{
					if (items == null)
					{
						items = loader();
					}
					return items;
				}
			}
		}

		public int Count
		{
			get { return Items.Count; }
		}

		public Base this[int index]
		{
			get { return (Base)Items[index]; }
		}

		/// <summary>
		/// The object of that name (case is ignored), or null.
		/// </summary>
		public Base this[string name]
		{
			get
			{
				foreach (Base b in Items)
				{
					if (string.Compare(b.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
					{
						return b;
					}
				}
				return null;
			}
		}

		public bool Contains(string name)
		{
			return name != null && this[name] != null;
		}

		/// <summary>
		/// The error of the last AsyncRefresh, or null.
		/// </summary>
		public Exception Error
		{
			get { return error; }
		}

		public void Refresh()
		{
			ArrayList list = loader();
			lock (sync)
			{
				items = list;
			}
		}

		public void AsyncRefresh()
		{
			ThreadPool.QueueUserWorkItem(new WaitCallback(RefreshWorker));
		}

		private void RefreshWorker(object state)
		{
			try
			{
				Refresh();
				error = null;
			}
			catch (Exception e)
			{
				error = e;
				lock (sync)
				{
					items = new ArrayList();
				}
			}
			AsyncCompleteDelegate handler = OnAsyncComplete;
			if (handler != null)
			{
				handler(this);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return ((ArrayList)Items.Clone()).GetEnumerator();
		}
	}
}
