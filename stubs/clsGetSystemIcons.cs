// Stand-in for the outside library File_Folder_Displays, which cannot be had here: only the member
// the program calls. It returns the icon the system associates with a file, small or large.
using System.Drawing;

namespace File_Folder_Displays
{
    public class clsGetSystemIcons
    {
        public enum IconSize { Small, Large }

        public static Icon GetFileIcon(string path, IconSize size, bool linkOverlay)
        {
            using (Icon icon = Icon.ExtractAssociatedIcon(path))
                return new Icon(icon, size == IconSize.Small ? new Size(16, 16) : new Size(32, 32));
        }
    }
}
