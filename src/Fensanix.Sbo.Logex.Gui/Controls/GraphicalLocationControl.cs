/*
 * Draws a location map as layered images: a background plus one overlay per location, each
 * stretched to the control's size and composited offscreen in OnPaint. LoadData fetches the
 * location images for the current width and height, builds hidden overlay picture boxes tagged
 * with each location key, and ActivateControls shows the ones whose location is active.
 * RefreshData fetches the state again and only reapplies visibility; a resize triggers it with a
 * newly opened connection. Mouse moves and clicks hit-test the location ranges to switch to a hand
 * cursor and to raise LocationClicked.
 */
using System;
using System.ComponentModel;       
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;       
using System.Windows.Forms;
using Fensanix.Foundation.Collections;       
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public class GraphicalLocationControl : BaseUserControl
    {

        #region Events

        public delegate void EventHandlerLocationImage(object sender, LocationImageEventArgs e);
        /// <summary>
        /// Raised with the first location, in list order, whose Range contains the click point.
        /// </summary>
        public event EventHandler<LocationImageEventArgs> LocationClicked;
        private void OnLocationClicked(LocationImageEventArgs e)
        {
            LocationClicked?.Invoke(this, e);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Maps each location key to its latest LocationImage; it is cleared and refilled on every
        /// load or refresh and read by ActivateControls.
        /// </summary>
        private readonly TordeniaDictionary<int, LocationImage> m_activeList = new TordeniaDictionary<int, LocationImage>();       
        /// <summary>
        /// Stays null until the first load, and both mouse handlers return early while it is null.
        /// </summary>
        private Collection<LocationImage> m_listOfLocationImages;
        /// <summary>
        /// Overlay boxes are never added to Controls; they only hold an image, a visibility flag
        /// and the location key in Tag, and OnPaint draws them by hand.
        /// </summary>
        private readonly Collection<TransparentPictureBox> m_listOfPictureBoxes = new Collection<TransparentPictureBox>();
        /// <summary>
        /// Holds the last entry flagged IsBackGround; its previous image is disposed before it is
        /// replaced.
        /// </summary>
        private TransparentPictureBox m_background;
        private IContainer components;

        #endregion

        #region Constructors

        public GraphicalLocationControl()
        {
            InitializeComponent();
            // Lets the control draw itself through OnPaint instead of relying on child controls.
            SetStyle(ControlStyles.UserPaint, true);

            MouseMove += picture_MouseMove;
            MouseClick += picture_MouseClick;
        }

        #endregion

        #region Event processing
        private void picture_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_listOfLocationImages == null)
            {
                return;
            }
            // Overlapping ranges resolve to the earlier entry, and the break keeps a click to a
            // single event.
            foreach (LocationImage locImg in m_listOfLocationImages)
            {
                if (locImg.Range.Contains(e.Location))
                {
                    LocationImageEventArgs ea = new LocationImageEventArgs();
                    ea.LocationImage = locImg;

                    OnLocationClicked(ea);
                    break;
                }
            }
        }

        private void picture_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_listOfLocationImages == null)
            {
                return;
            }
            foreach (LocationImage locImg in m_listOfLocationImages)
            {
                //check whether cursor point is on the active location
                if (locImg.Range.Contains(e.Location))
                {
                    //sets the cursor to hand when he inside the range of active location
                    Cursor = Cursors.Hand;
                    // Returning here skips the reset to the default cursor below.
                    return;
                }
            }

            //else set back to default cursor setting
            Cursor = Cursors.Default;
        }

        private void ActivateControls()
        {
            foreach (TransparentPictureBox pbox in m_listOfPictureBoxes)
            {
                // Boxes with a non-int Tag, or with a key missing from the refreshed data, keep
                // their current visibility.
                if (pbox.Tag is int && m_activeList.ContainsKey(Convert.ToInt32(pbox.Tag)))
                {
                    pbox.Visible = m_activeList[Convert.ToInt32(pbox.Tag)].IsActive;
                }
            }

            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Everything is composed on an offscreen bitmap and copied in one call, so the layers
            // appear together.
            Bitmap bm = new Bitmap(Width, Height, e.Graphics);
            Graphics g = Graphics.FromImage(bm);

            g.SmoothingMode = SmoothingMode.HighQuality;

            if (m_background != null && m_background.Image != null)
            {
                //draw background image
                g.DrawImage(m_background.Image, m_background.Location.X, m_background.Location.Y, Width, Height);
            }

            // Overlays are drawn after the background in list order, so later entries cover
            // earlier ones; each is stretched to the full control size.
            foreach (TransparentPictureBox pbox in m_listOfPictureBoxes)
            {
                if (pbox.Visible && pbox.Image != null)
                {
                    //draw visible picturebox image
                    g.DrawImage(pbox.Image, pbox.Location.X, pbox.Location.Y, Width, Height);
                }
            }

            e.Graphics.DrawImageUnscaled(bm, 0, 0);
            // Both are disposed only after the bitmap has been copied to the screen.
            g.Dispose();
            bm.Dispose();
        }

        private void GraphicalLocationControl_SizeChanged(object sender, EventArgs e)
        {
            // Refetches only after data has been loaded, so no database call happens on resizes
            // before LoadData.
            if (m_listOfLocationImages != null && m_listOfLocationImages.Count > 0)
            {
                using(TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    RefreshData(connection);
                }
            }
        }

        public void RefreshData(TordeniaDbConnection connection)
        {
            // Does not recreate picture boxes or images, so only overlay visibility changes; new
            // locations get no box until LoadData runs again.
            m_listOfLocationImages = GetListOfImages(Width, Height, connection);
            
            m_activeList.Clear();
            foreach (LocationImage locationImage in m_listOfLocationImages)
            {
                m_activeList.Add(locationImage.Key, locationImage);
            }

            ActivateControls();
        }

        private static Collection<LocationImage> GetListOfImages(int width, int height, TordeniaDbConnection connection)
        {
            TordeniaLocationImageProvider provider = new TordeniaLocationImageProvider(connection);
            return provider.GetCurrentState(width, height);
        }

        private Image LoadThumbnail(string imagePath)
        {
            // The using block disposes the source bitmap; the returned thumbnail is a separate
            // image sized to the control at load time.
            using (Bitmap source = new Bitmap(imagePath))
            {
                return source.GetThumbnailImage(Width, Height, null, IntPtr.Zero);
            }
        }

        #endregion

        #region Component Designer generated code

        public override void LoadData(TordeniaDbConnection connection)
        {
            m_listOfLocationImages = GetListOfImages(Width, Height, connection);
            m_activeList.Clear();
            // Old overlay images are disposed before the boxes are dropped so their GDI resources
            // are released.
            foreach (TransparentPictureBox pbox in m_listOfPictureBoxes)
            {
                pbox.Image?.Dispose();
            }
            m_listOfPictureBoxes.Clear();

            // Counts every entry, background included, so the fourth entry is named
            // "pictureBox00003" and gets TabIndex 3.
            int locCounter = 0;
            foreach (LocationImage locationImage in m_listOfLocationImages)
            {
                //background image
                if (locationImage.IsBackGround)
                {
                    //initialize pictureboxes
                    m_background?.Image?.Dispose();
                    // The background is kept apart from the overlay list, so ActivateControls
                    // never hides it and OnPaint always draws it first.
                    m_background = new TransparentPictureBox
                    {
                        Image = LoadThumbnail(locationImage.ImagePath),
                        Location = new System.Drawing.Point(0, 0),
                        Name = "pictureBox" + locCounter.ToString().PadLeft(5,'0'),
                        Size = new System.Drawing.Size(Width, Height),
                        SizeMode = PictureBoxSizeMode.Normal,
                        TabIndex = locCounter,
                        TabStop = false
                    };                   
                }                 
                else 
                {
                    //initialize pictureboxes
                    TransparentPictureBox pictureBox = new TransparentPictureBox
                    {
                        Image = LoadThumbnail(locationImage.ImagePath),
                        Location = new System.Drawing.Point(0, 0),
                        Name = "pictureBox" + locCounter.ToString().PadLeft(5, '0'),
                        Size = new System.Drawing.Size(Width, Height),
                        SizeMode = PictureBoxSizeMode.Normal,
                        TabIndex = locCounter,
                        TabStop = false,
                        Tag = locationImage.Key,
                        Visible = false
                    };

                    // Overlays start hidden and become visible only through ActivateControls.
                    m_listOfPictureBoxes.Add(pictureBox);
                }

                locCounter++;

                // Background entries are added to the key map as well, under their own key.
                m_activeList.Add(locationImage.Key, locationImage);
            }

            ActivateControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the default size of 1000 by 500 and wires the resize handler that calls
        /// RefreshData.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GraphicalLocationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GraphicalLocationControl";
            this.Size = new System.Drawing.Size(1000, 500);
            this.SizeChanged += new System.EventHandler(this.GraphicalLocationControl_SizeChanged);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
