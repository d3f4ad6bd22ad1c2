// Stand-in for CommonDialogsEx's OpenFileDialogEx, the device's outside file dialog: hands on
// to Windows Forms' OpenFileDialog (OnlyExistingFile) or SaveFileDialog.
using System.Windows.Forms;

namespace CommonDialogsEx.OpenFileDialogEx
{
    public class OpenFileDialogEx
    {
        /// <summary>
        /// A bare pattern such as *.xml.
        /// </summary>
        public string Filter;
        public bool OnlyExistingFile;
        public bool SavePrompt;
        public string Text;
        public string FileName;

        public DialogResult ShowDialog()
        {
            FileDialog dialog;
            if (OnlyExistingFile)
            {
                dialog = new OpenFileDialog();
                dialog.CheckFileExists = true;
            }
            else
            {
                SaveFileDialog save_dialog = new SaveFileDialog();
                save_dialog.OverwritePrompt = SavePrompt;
                dialog = save_dialog;
            }

            using (dialog)
            {
                dialog.Title = Text;
                dialog.Filter = Filter + "|" + Filter;
                DialogResult ret = dialog.ShowDialog();
                FileName = dialog.FileName;
                return ret;
            }
        }
    }
}
