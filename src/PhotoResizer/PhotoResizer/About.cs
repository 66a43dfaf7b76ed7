/*
 * Builds a fixed-size dialog showing the program name with version, the homepage and the email
 * from Constants, with an OK button that is also the Enter-key default. OK hides the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorvaRo.PhotoResizer
{
    public class About : Form
    {
        private Label nameLabel;
        private Label homepageLabel;
        private Label emailLabel;
        private Button okButton;

        public About()
        {
            InitializeComponent();
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            Hide();
        }

        private void About_FormClosing(object sender, FormClosingEventArgs e)
        {
            //MainForm shows this same window again, so only hide it
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Other close reasons, such as application shutdown, are not cancelled.
                e.Cancel = true;
                Hide();
            }
        }

        private void InitializeComponent()
        {
            nameLabel = new Label();
            homepageLabel = new Label();
            emailLabel = new Label();
            okButton = new Button();
            SuspendLayout();
            // 
            // nameLabel
            // 
            nameLabel.Location = new Point(12, 12);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new Size(296, 16);
            nameLabel.TabIndex = 0;
            nameLabel.Text = "Sam's Free PhotoResizer " + Constants.CurrentVersion;
            // 
            // homepageLabel
            // 
            homepageLabel.Location = new Point(12, 36);
            homepageLabel.Name = "homepageLabel";
            homepageLabel.Size = new Size(296, 16);
            homepageLabel.TabIndex = 1;
            homepageLabel.Text = Constants.Homepage;
            // 
            // emailLabel
            // 
            emailLabel.Location = new Point(12, 60);
            emailLabel.Name = "emailLabel";
            emailLabel.Size = new Size(296, 16);
            emailLabel.TabIndex = 2;
            emailLabel.Text = Constants.MainEmail;
            // 
            // okButton
            // 
            okButton.Location = new Point(233, 84);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 3;
            okButton.Text = "OK";
            okButton.Click += OkButtonClick;
            // 
            // About
            // 
            AcceptButton = okButton;
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(320, 119);
            Controls.Add(nameLabel);
            Controls.Add(homepageLabel);
            Controls.Add(emailLabel);
            Controls.Add(okButton);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "About";
            Text = "About PhotoResizer";
            FormClosing += About_FormClosing;
            ResumeLayout(false);
        }
    }
}
