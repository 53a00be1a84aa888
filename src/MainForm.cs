using System.Windows.Forms;

namespace ESenTRy
{
    /// <summary>
    /// Main window of the application, opened by Program.Main once the trial check passes.
    /// </summary>
    public class MainForm : Form
    {
    }
}
