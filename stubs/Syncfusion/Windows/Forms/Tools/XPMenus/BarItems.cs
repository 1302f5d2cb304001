// Stands in for the Syncfusion UI library: the items of a bar, a submenu or the bar manager.
using System;
using System.Collections;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public class BarItems : IEnumerable
	{
		private ArrayList list = new ArrayList();
		private EventHandler changed;

		internal BarItems(EventHandler changed)
		{
			this.changed = changed;
		}

		public int Count
		{
			get { lock (list) return list.Count; }
		}

		public BarItem this[int index]
		{
			get { lock (list) return (BarItem)list[index]; }
		}

		public void Add(BarItem item)
		{
			AddRange(new BarItem[] { item });
		}

		public void AddRange(BarItem[] items)
		{
			AddRange((ICollection)items);
		}

		public void AddRange(ArrayList items)
		{
			AddRange((ICollection)items);
		}

		private void AddRange(ICollection items)
		{
			lock (list)
			{
				foreach (BarItem item in items)
				{
					if (item != null)
					{
						list.Add(item);
					}
				}
			}
			Changed();
		}

		public void Insert(int index, BarItem item)
		{
			lock (list)
			{
				list.Insert(index, item);
			}
			Changed();
		}

		public void RemoveRange(int index, int count)
		{
			lock (list)
			{
				list.RemoveRange(index, count);
			}
			Changed();
		}

		public void Clear()
		{
			lock (list)
			{
				list.Clear();
			}
			Changed();
		}

		internal BarItem[] ToArray()
		{
			lock (list)
			{
				return (BarItem[])list.ToArray(typeof(BarItem));
			}
		}

		public IEnumerator GetEnumerator()
		{
			return ToArray().GetEnumerator();
		}

		private void Changed()
		{
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}
	}
}
