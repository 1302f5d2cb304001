using System;
using System.Drawing;

namespace GARRETRA.EG.ProjectElements
{
	public class LocationChangedEventArgs : EventArgs
	{
		private Point location;

		// X is the column, Y the line.
		public LocationChangedEventArgs(Point location)
		{
			this.location = location;
		}

		public Point Location
		{
			get { return location; }
		}
	}
}
