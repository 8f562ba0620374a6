/*
 * Borderless window that shows an item picture with a description above it and optional remarks
 * below it. The constructor loads the image from disk and takes the opening screen's size when
 * that size is given. A click on the picture or either label closes the window, and Dispose
 * releases the loaded bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui
{
    /// <summary>
    /// Shows the picture of an item, read from the given image file, with its description (and
    /// remarks) over the screen; any click closes it.
    /// </summary>
    public class PictureWindow : Form
    {
        private Label m_lblDescription;
        private Label m_lblRemarks;
        private PictureBox m_pbPicture;

        /// <summary>
        /// Remarks are passed as null, so the remarks label is hidden.
        /// </summary>
        public PictureWindow(string description, string imagePath, Size parentSize)
            : this(description, null, imagePath, parentSize)
        {
        }

        public PictureWindow(string description, string remarks, string imagePath, Size parentSize)
        {
            InitializeComponent();
            m_lblDescription.Text = description;
            m_lblRemarks.Text = remarks;
            m_lblRemarks.Visible = !string.IsNullOrEmpty(remarks);
            // A missing or unreadable file leaves the picture empty.
            if (!string.IsNullOrEmpty(imagePath) && File.Exists(imagePath))
            {
                try
                {
                    // The file image is copied into a new Bitmap and then disposed. Image.FromFile
                    // keeps the file locked until disposal, so only the copy stays open.
                    using (Image image = Image.FromFile(imagePath))
                    {
                        m_pbPicture.Image = new Bitmap(image);
                    }
                }
                catch (Exception)
                {
                    m_pbPicture.Image = null;
                }
            }
            // An empty size keeps the 240x240 designer client size.
            if (!parentSize.IsEmpty)
            {
                Size = parentSize;
            }
        }

        private void Picture_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The bitmap created in the constructor is released together with the window.
            if (disposing && m_pbPicture.Image != null)
            {
                m_pbPicture.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking is laid out from the last-added control back to the first. The description
        /// therefore takes the top strip first, the remarks take the bottom, and the picture fills
        /// the rest.
        /// </summary>
        private void InitializeComponent()
        {
            m_lblDescription = new Label();
            m_lblRemarks = new Label();
            m_pbPicture = new PictureBox();
            SuspendLayout();
            m_lblDescription.Dock = DockStyle.Top;
            m_lblDescription.Name = "m_lblDescription";
            m_lblDescription.Size = new Size(240, 40);
            m_lblDescription.TextAlign = ContentAlignment.MiddleCenter;
            m_lblDescription.UseMnemonic = false;
            m_lblDescription.Click += Picture_Click;
            m_lblRemarks.Dock = DockStyle.Bottom;
            m_lblRemarks.Name = "m_lblRemarks";
            m_lblRemarks.Size = new Size(240, 40);
            m_lblRemarks.UseMnemonic = false;
            m_lblRemarks.Click += Picture_Click;
            m_pbPicture.Dock = DockStyle.Fill;
            m_pbPicture.Name = "m_pbPicture";
            m_pbPicture.SizeMode = PictureBoxSizeMode.Zoom;
            m_pbPicture.Click += Picture_Click;
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(240, 240);
            Controls.Add(m_pbPicture);
            Controls.Add(m_lblRemarks);
            Controls.Add(m_lblDescription);
            FormBorderStyle = FormBorderStyle.None;
            Name = "PictureWindow";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
