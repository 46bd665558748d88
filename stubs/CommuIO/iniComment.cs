// Stand-in for the host's configuration controls (CommuIO.dll): the comment block of a remote or
// slot module's configuration file (part 005).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CommuIO
{
    /// <summary>
    /// The comment block of a remote or slot module's configuration file: shows the comment lines
    /// loaded with the file (OffLineIO.INIComment) for editing.
    /// </summary>
    public class iniComment : UserControl
    {
        private CIO gIO;
        private Label lbComment = new Label();
        private TextBox txtComment = new TextBox();

        public iniComment(CIO io)
        {
            gIO = io;
            lbComment.Text = "Comment";
            lbComment.Location = new Point(0, 3);
            lbComment.Size = new Size(70, 20);
            txtComment.Multiline = true;
            txtComment.ScrollBars = ScrollBars.Vertical;
            txtComment.Location = new Point(75, 0);
            txtComment.Size = new Size(325, 34);
            txtComment.Lines = OffLineIO.INIComment.ToArray();
            Controls.Add(lbComment);
            Controls.Add(txtComment);
            Size = new Size(400, 34);
        }

        /// <summary>Hands the comment lines on for the remote configuration file (OffLineIO.INIComment).</summary>
        public void ToRemote()
        {
            OffLineIO.INIComment = new List<string>(txtComment.Lines);
        }
    }
}
