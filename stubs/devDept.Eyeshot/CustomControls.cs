// Stand-in for the devDept Eyeshot import options shown beside a file dialog, which cannot be had
// here: the dialog is shown as it is and the drawing's Y axis is not taken as up.
using System.Windows.Forms;

namespace devDept.CustomControls
{
    public class FileDialogControlBase : UserControl
    {
    }

    public class ImportFileAddOn : FileDialogControlBase
    {
        public bool YAxisUp { get; set; }
    }

    public static class FileDialogExtensions
    {
        public static DialogResult ShowDialog(this FileDialog dialog, FileDialogControlBase addOn, IWin32Window owner)
        {
            return dialog.ShowDialog(owner);
        }
    }
}
