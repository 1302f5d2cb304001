/*
 * Supplies menu and window images at whatever size is asked for, none with visible pixels.
 * GetIconAsBitmap returns a new 32-bit bitmap, whose pixels start transparent. GetIcon writes a
 * complete .ico file into memory and loads it as an Icon.
 */
using System.Drawing;
using System.IO;

namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// The shared menu and window images. The art is missing, so each is a blank placeholder.
	/// </summary>
	public class EGCommonImages
	{
		public enum IMAGEID
		{
			APPEND_TABLE,
			ARRANGE_CASCADE,
			ARRANGE_COPY,
			ARRANGE_CUT,
			ARRANGE_DELETE,
			ARRANGE_FIND,
			ARRANGE_HORIZONTALLY,
			ARRANGE_MAXIMIZE_CONTENT_VIEW,
			ARRANGE_PASTE,
			ARRANGE_REDO,
			ARRANGE_REPLACE,
			ARRANGE_UNDO,
			ARRANGE_VERTICALLY,
			CODE_EDITOR_MENU,
			CODE_MACROS,
			CODE_RUN,
			CODE_STOP,
			COL_COLUMNS,
			COL_HIDE,
			COL_HOLD,
			COL_INSERT,
			COL_SHOW,
			COL_WIDTH,
			CUBE_BOOKMARK,
			CUBE_COLLAPSE,
			CUBE_CREATE_MEASURE,
			CUBE_EXPAND,
			CUBE_FILTER,
			CUBE_PIVOT,
			CUBE_WINDOW_DESIGNER,
			CUBE_WINDOW_GRAPH,
			CUBE_WINDOW_MANAGER,
			CUBE_WINDOW_MDX,
			DRILL_DOWN,
			DRILL_UP,
			EG_TASK_EXECUTE16,
			FILE_EXPORT_ALL_CODE,
			FILE_IMPORT_SINGLE_TASK,
			FILE_NEW,
			FILE_OPEN,
			FILE_PAGE_SETUP,
			FILE_PRINT,
			FILE_PROPERTIES,
			FILE_PUBLISH,
			FILE_SAVE,
			FILE_SAVE_ALL,
			GENERIC_OPEN,
			GENERIC_PROPERTIES,
			INSERT_QUERY,
			ITEM_NEW_CODE,
			ITEM_NEW_DATA,
			ITEM_NEW_NOTE,
			ITEM_NEW_PROCESS_FLOW,
			ITEM_NEW_PROJECT,
			ITEM_NEW_STORED_PROCESS,
			MENU_BINDER_LIST_VIEW,
			MENU_HELP_VIEW,
			MENU_PROCESS_FLOW_VIEW,
			MENU_PROJECT_VIEW,
			MENU_SERVERS_VIEW,
			MENU_STORED_PROCESSES_VIEW,
			MENU_TASK_LIST_VIEW,
			MENU_TASK_STATUS_VIEW,
			OPEN_FROM_EXCHANGE,
			OPEN_FROM_LOCAL_FILE,
			OPEN_FROM_ODBC,
			OPEN_FROM_OLEDB,
			OPEN_FROM_SERVER,
			ROW_ADD,
			ROW_HEIGHT,
			ROW_HIDE,
			ROW_HOLD,
			ROW_INSERT,
			ROW_SHOW,
			STYLE_MANAGER,
			TABLE_ROWS,
			WEB_M,
			WINDOW_CLOSE_ALL
		}

		public static Bitmap GetIconAsBitmap(IMAGEID id, int width, int height)
		{
			return new Bitmap(width, height);
		}

		public static Icon GetIcon(IMAGEID id, int width, int height)
		{
			// A 32-bit icon file with one fully transparent image: header, directory entry,
			// BITMAPINFOHEADER (double height for the mask), colour pixels, AND mask.
			int maskRow = ((width + 31) / 32) * 4;
			// Example for 16×16: maskRow = (47/32)*4 = 4 bytes, and imageSize = 40 + 1024 + 64 =
			// 1128.
			int imageSize = 40 + width * height * 4 + maskRow * height;
			MemoryStream stream = new MemoryStream();
			BinaryWriter w = new BinaryWriter(stream);
			w.Write((short)0);
			w.Write((short)1);
			w.Write((short)1);
			// The directory entry holds one byte per dimension, so 256 is written as 0, which the
			// icon format reads as 256.
			w.Write((byte)(width & 0xFF));
			w.Write((byte)(height & 0xFF));
			w.Write((byte)0);
			w.Write((byte)0);
			w.Write((short)1);
			w.Write((short)32);
			w.Write(imageSize);
			// The image data starts after the 6-byte header and one 16-byte directory entry.
			w.Write(22);
			w.Write(40);
			w.Write(width);
			w.Write(height * 2);
			w.Write((short)1);
			w.Write((short)32);
			w.Write(0);
			w.Write(width * height * 4 + maskRow * height);
			w.Write(0);
			w.Write(0);
			w.Write(0);
			w.Write(0);
			w.Write(new byte[width * height * 4]);
			byte[] mask = new byte[maskRow * height];
			for (int i = 0; i < mask.Length; i++)
			{
				// An AND-mask bit of 1 lets the background show through, so with all bits set
				// every pixel is transparent.
				mask[i] = 0xFF;
			}
			w.Write(mask);
			w.Flush();
			// Rewound so that Icon reads from the start of the stream.
			stream.Position = 0;
			return new Icon(stream);
		}
	}
}
