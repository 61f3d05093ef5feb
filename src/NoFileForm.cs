/*
 * Adds no logic; callers fill the public ListBox, which fills the resizable window.
 */
using System.Windows.Forms;

namespace belrotor
{
    /// <summary>
    /// 合并PDF时列出找不到的文件
    /// </summary>
    public partial class NoFileForm : Form
    {
        public NoFileForm()
        {
            InitializeComponent();
        }
    }
}
