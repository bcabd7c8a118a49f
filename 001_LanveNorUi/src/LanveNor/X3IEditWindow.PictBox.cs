/*
 * Shows the image of the single selected list item in a custom picture box, and handles zooming,
 * drag-scrolling, cursor choice and the picture box's context menu. dispThumbPictBox loads the
 * image into m_ImageBaseQuickCheck, which the box then displays. The zoom methods read the box's
 * cut rectangle before switching to CenterImage mode, so they can scroll back to the old view
 * centre afterward. The mouse handlers keep IsDragging, DraggingButton, DraggingOldPos and
 * DraggingPos, which CtmPictureBox_Click then reads to choose between zooming in and fitting.
 * m_mode switches between Fitin and Zoom and decides how the size, mouse and cursor handlers
 * behave, while each redraw is wrapped in SuspendPaint and ResumePaint followed by customPaint.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LanveNor.Properties;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;
using LanveNor;

namespace LanveNor
{
    public partial class X3IEditWindow : Form
    {
        /// <summary>
        /// Rebuilds the picture box from the current state and list selection with three outcomes:
        /// thumbnail or undefined state clears it, exactly one selected item loads its image, and
        /// zero or several selected items show a message instead.
        /// </summary>
        private void dispThumbPictBox()
        {
            // In the file list state, or before any state is set, nothing is shown
            // and the cached image is released.
            if (m_DispStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB
                || m_DispStatus == E_DISP_THUMB_STATUS.E_DISP_Undefined)
            {
               
                pictBox.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageNoImage;
                pictBox.ClearImage();
                if (null != m_ImageBaseQuickCheck)
                {
                    m_ImageBaseQuickCheck.Dispose();
                }
                m_ImageBaseQuickCheck = null;

                // Only the fit-in button is disabled on this path; btnSame and the zoom combo keep
                // whatever state they had.
                m_MultiCtrlRight.btnFitin.Enabled = false;


                return;
            }

            // A single selection is the only case that loads an image; the else branch picks the
            // no-image message for zero items and the some-image message for two or more.
            if (ctmListView.SelectedItems.Count == 1)
            {
                // Painting stays suspended while the image is swapped, and ResumePaint below runs
                // after both the success and the error branch, so every path through this block
                // pairs the two calls.
                pictBox.SuspendPaint();
                // The box can still reference this same object until a new image is assigned or
                // the box is cleared below, which is why painting is suspended before it is
                // disposed.
                if (null != m_ImageBaseQuickCheck)
                {
                    m_ImageBaseQuickCheck.Dispose();
                }
                m_ImageBaseQuickCheck = null;

                CtmListViewItem item = ctmListView.SelectedItems[0];
                Image Imagetmp = null;
                // The Exposure flag or a 32-bit process (pointer size 4) takes the edit path:
                // extract the main image to a temporary JPEG, read its info, and build the edit
                // image from it; otherwise the in-camera JPEG is used directly.
                if (Exposure || IntPtr.Size == 4)
                {
                    String appdataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    // Plain concatenation puts no separator between the local application data
                    // folder and the combined part, so any separator has to come from the
                    // constants themselves.
                    String LanveNorPath = appdataPath + System.IO.Path.Combine(Const.DORTANEX_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName);
                    String tmpPath = LanveNorPath + Const.TMP_DIRECTORY;
                    String tmpimg = tmpPath + Path.DirectorySeparatorChar + "Exposure.jpg";

                    // Removing the old file first means readFileInfo below cannot read a file left
                    // over from an earlier selection if extraction writes nothing.
                    if (File.Exists(tmpimg))
                    {
                        File.Delete(tmpimg);
                    }
                    m_mainProcess.extractMainImage(item.imageFileInfoItem.imageFileInfo, tmpimg);

                    // A fresh FileIOManager reads the header into a new ImageFileInfo; both OK and
                    // EXIST count as a successful read.
                    LanveNor.Manager.FileIOManager.FileIOManager fl = new LanveNor.Manager.FileIOManager.FileIOManager();
                    ImageFileInfo tmpimageFileInfo = new ImageFileInfo();
                    var ret1 = fl.readFileInfo(tmpimg, tmpimageFileInfo);

                    // If the extracted file cannot be read, the in-camera JPEG is fetched as a
                    // fallback. getEditImage below still writes Imagetmp through its ref argument, so
                    // its result replaces that fallback.
                    if (ret1 != EmReturn.OK && ret1 != EmReturn.EXIST)
                    {
                        m_mainProcess.getInCameraJPEGImage(item.imageFileInfoItem.imageFileInfo, ref Imagetmp);
                    }

                    // The temporary info is kept in a field because getEditImage and then
                    // finalizeEditImage both work on it, in that order.
                    imageFileInfoTmp = tmpimageFileInfo;

                    getEditImage(imageFileInfoTmp, ref Imagetmp, item.imageFileInfoItem.imageFileInfo, Exposure);
                    m_mainProcess.finalizeEditImage(imageFileInfoTmp, false);
                }

                else
                {
                    m_mainProcess.getInCameraJPEGImage(item.imageFileInfoItem.imageFileInfo, ref Imagetmp);
                }

                // A null image here means neither the edit path nor the in-camera path produced
                // one, so the else branch shows the error message.
                if (null != Imagetmp)
                {
                    pictBox.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageNothing;

                    // Rotation from the file info is applied only when the in-camera JPEG was
                    // loaded in a 64-bit process; the Exposure path and the 32-bit path both skip
                    // it.
                    if (!Exposure)
                    {
                        if(   IntPtr.Size != 4)
                            BusinessLogic.ImageRotate(Imagetmp, item.imageFileInfoItem.imageFileInfo);
                    }

                    if (null != m_ImageBaseQuickCheck)
                    {
                        m_ImageBaseQuickCheck.Dispose();
                    }
                    // The field now owns the image and is what later gets disposed; the local is
                    // cleared below so only the field refers to it.
                    m_ImageBaseQuickCheck = Imagetmp;
                    pictBox.Image = m_ImageBaseQuickCheck;

                    // On the first display the fit ratio is the smaller of the width and height
                    // ratios, e.g. box 800x400 with image 4000x3000 gives 0.2 and 0.1333, so
                    // 0.1333 is used and shown as about 13.3 % with one decimal.
                    if (initialDisp == true)
                    {
                        pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.Zoom;
                        float fWidthRatio = (float)pictBox.Width / pictBox.ImageBaseSize.Width;
                        float fHeightRatio = (float)pictBox.Height / pictBox.ImageBaseSize.Height;
                        float fMinRatio = (fWidthRatio < fHeightRatio) ? fWidthRatio : fHeightRatio;
                        m_MultiCtrlRight.ctmCmbZoom.SelectedText = fMinRatio.ToString("P1") + " ";
                        pictBox.m_fMagnificationOfMw = fMinRatio;
                        initialDisp = false;
                    }
                    else
                    {
                        // Later displays take the magnification from the drawn size instead, e.g.
                        // drawn width 1000 over base width 4000 gives 0.25, shown as 25.0 %.
                        float fMagnification = (float)pictBox.ImageSize.Width / pictBox.ImageBaseSize.Width;
                        pictBox.m_fMagnificationOfMw = fMagnification;
                        m_MultiCtrlRight.ctmCmbZoom.SelectedText = fMagnification.ToString("P1");
                    }
                    Imagetmp = null;

                    m_MultiCtrlRight.btnFitin.Enabled = true;
                    m_MultiCtrlRight.btnSame.Enabled = true;
                    m_MultiCtrlRight.ctmCmbZoom.Enabled = true;
                }
                else
                {
                    // On the error path all three zoom controls are disabled, since there is
                    // nothing to scale.
                    pictBox.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageErrorImage;
                    pictBox.ClearImage();
                    if (null != m_ImageBaseQuickCheck)
                    {
                        m_ImageBaseQuickCheck.Dispose();
                    }
                    m_ImageBaseQuickCheck = null;

                    m_MultiCtrlRight.btnFitin.Enabled = false;
                    m_MultiCtrlRight.btnSame.Enabled = false;
                    m_MultiCtrlRight.ctmCmbZoom.Enabled = false;
                }

                pictBox.ResumePaint();
                pictBox.customPaint();
               // Runs once per load, after large images have been swapped and disposed.
               LanveNorUtility.garbageCollect();
            }
            else
            {
                // btnSame is not touched here, unlike the error branch above.
                if (0 == ctmListView.SelectedItems.Count)
                {
                    pictBox.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageNoImage;
                }
                else
                {
                    pictBox.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageSomeImage;
                }
                pictBox.ClearImage();
                if (null != m_ImageBaseQuickCheck)
                {
                    m_ImageBaseQuickCheck.Dispose();
                }
                m_ImageBaseQuickCheck = null;

                m_MultiCtrlRight.btnFitin.Enabled = false;
                m_MultiCtrlRight.ctmCmbZoom.Enabled = false;
            }
        }

        /// <summary>
        /// Switches to fit-in display and shows the resulting magnification in the combo box; does
        /// nothing without an image.
        /// </summary>
        private void btnFitin_Click_Func()
        {
            if (pictBox.Image == null)
            {
                return;
            }
            m_mode = EReviewMode.Fitin;
            pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.Zoom;

            // The flag is true only while the combo box is updated; if ZoomPictbox_SelectRatio
            // runs during that time, it leaves m_fDispRatio unchanged, so the remembered zoom
            // ratio survives the fit.
            m_bFitInZoom = true;
            float fMagnification = (float)pictBox.ImageSize.Width / pictBox.ImageBaseSize.Width;
            pictBox.m_fMagnificationOfMw = fMagnification;
            // Index 0 is selected first and then its text is overwritten with the computed
            // percentage.
            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0;
            m_MultiCtrlRight.ctmCmbZoom.SelectedText = fMagnification.ToString("P1") + " ";
            m_bFitInZoom = false;
        }

        /// <summary>
        /// Switches to zoom display at the current m_fMagnificationOfMw without choosing a new
        /// ratio, and recentres on the previous view unless the box was in fit-in mode.
        /// </summary>
        private void ctmZoomBtn_Click_Func()
        {
            if (pictBox.Image == null)
            {
                return;
            }

            pictBox.SuspendPaint();

            // Both the fit-in state and the cut rectangle are captured before the mode and scroll
            // values change, so the centre of the old view is still known afterward.
            bool bOldFitIn = (m_mode == EReviewMode.Fitin);

            RectangleF Old = pictBox.m_rectCutMw;

            m_mode = EReviewMode.Zoom;

            LanveNorUtility.Log("■　checkViewScroll");
            pictBox.bManualResize = true;

            pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.CenterImage;

            // The integer scroll positions set here are copied into the float values, so later
            // fractional moves start from the same point.
            pictBox.setInitialScrollPoint();

            pictBox.HScroll.fValue = pictBox.HScroll.iValue;
            pictBox.VScroll.fValue = pictBox.VScroll.iValue;

            pictBox.setViewScrollAndPict();

            // Coming from fit-in there is no old zoomed view to return to, so the view stays at
            // the initial scroll point.
            if (!bOldFitIn)
            {
                if (pictBox.HScroll.Visible || pictBox.VScroll.Visible)
                {
                    int iMoveScrollX = 0;
                    int iMoveScrollY = 0;
                    if (pictBox.HScroll.Visible)
                    {
                        // Offset = (old view centre − image centre) × magnification, e.g. image
                        // width 4000, old cut X 2500 width 1000 gives centre 3000, minus 2000 is
                        // 1000, times 0.5 is a 500-unit scroll.
                        float f = m_ImageBaseQuickCheck.Width / 2.0F;
                        float f2 = Old.X + (Old.Width / 2.0F);
                        iMoveScrollX = (int)Math.Round((f2 - f) * pictBox.m_fMagnificationOfMw);
                    }

                    if (pictBox.VScroll.Visible)
                    {
                        float Height = m_ImageBaseQuickCheck.Height / 2.0F;
                        float Height2 = Old.Y + (Old.Height / 2.0F);
                        iMoveScrollY = (int)Math.Round((Height2 - Height) * pictBox.m_fMagnificationOfMw);
                    }

                    // draggingMovePictBox adds the offsets to the scroll positions set above and
                    // clamps them to the scroll range.
                    draggingMovePictBox(iMoveScrollX, iMoveScrollY);
                }
            }
            pictBox.HScroll.Refresh();
            pictBox.VScroll.Refresh();

            pictBox.ResumePaint();
            pictBox.customPaint();
        }

        /// <summary>
        /// Each call adds handlers again with +=, so calling it more than once would run every
        /// handler several times per event.
        /// </summary>
        private void InitPictBoxEvent()
        {
            splChangeDisp.m_bEnableSplitterMove = false;

            splChangeDisp.MouseEnter += new EventHandler(SplChangeDisp_OnMouseEnter);
            splChangeDisp.MouseLeave += new EventHandler(SplChangeDisp_OnMouseLeave);

            pictBox.DoubleClick += new EventHandler(CtmPictureBox_DoubleClick);
            pictBox.MouseWheel += new MouseEventHandler(CtmPictureBox_MouseWheel);
            pictBox.SizeChanged += new EventHandler(CtmPictureBox_OnSizeChanged);
            // MouseUp goes to CtmPictureBox_OnContextMenuStrip, which handles both the right-click
            // menu and the end of a left-button drag.
            pictBox.MouseUp += new MouseEventHandler(CtmPictureBox_OnContextMenuStrip);
            pictBox.MouseDown += new MouseEventHandler(CtmPictureBox_OnMouseDown);
            pictBox.MouseMove += new MouseEventHandler(CtmPictureBox_OnMouseMove);
            pictBox.MouseEnter += new EventHandler(CtmPictureBox_OnMouseEnter);
            pictBox.MouseLeave += new EventHandler(CtmPictureBox_OnMouseLeave);
            // Arrow keys are marked as input keys in the preview handler so they reach KeyDown
            // instead of moving focus.
            pictBox.PreviewKeyDown += new PreviewKeyDownEventHandler(CtmPictureBox_PreviewKeyDown);
            pictBox.KeyDown += new KeyEventHandler(CtmPictureBox_OnKeyDown);
            pictBox.KeyUp += new KeyEventHandler(CtmPictureBox_OnKeyUp);
            pictBox.LostFocus += new EventHandler(CtmPictureBox_OnLostFocus);

            pictBox.HScroll.TabStop = false;
            pictBox.VScroll.TabStop = false;

            // Each menu item maps to a fixed ratio: 25 %, 50 %, 100 %, 400 %, 200 %, and fit.
            mPictBoxZoom25.Click += new EventHandler(Zoom_0250_Click);
            mPictBoxZoom50.Click += new EventHandler(Zoom_0500_Click);
            mPictBoxZoomSameSize.Click += new EventHandler(Zoom_1000_Click);
            mPictBoxZoom400.Click += new EventHandler(Zoom_400_Click);
            mPictBoxZoom200.Click += new EventHandler(Zoom_200_Click);
            mPictBoxZoomFit.Click += new EventHandler(Zoom_Fit_Click);
            pictBox.Click += new EventHandler(CtmPictureBox_Click);
        }

        /// <summary>
        /// Sets a fixed magnification and then positions the view: on the old view centre when
        /// coming from zoom mode, or on the given image point (for example a click from fit-in
        /// mode); the default Point() is empty and is skipped.
        /// </summary>
        private void ZoomPictbox_SelectRatio(float fDispRatio, bool bSync = true, Point point = new Point(), int iSelect = -1)
        {
            if (pictBox.Image == null)
            {
                return;
            }

            // In Normal view mode, asking for the ratio already in use returns at once; other
            // modes always apply it again.
            if (pictBox.m_mode == (int)CtmPictureBox.ViewDispMode.Normal)
            {
                if (pictBox.m_fMagnificationOfMw == fDispRatio)
                {
                    return;
                }
            }

            pictBox.SuspendPaint();

            bool bOldFitIn = (m_mode == EReviewMode.Fitin);
            RectangleF Old = pictBox.m_rectCutMw;


            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0; 
            m_MultiCtrlRight.ctmCmbZoom.SelectedText = fDispRatio.ToString("P1") + " ";

            m_mode = EReviewMode.Zoom;

            LanveNorUtility.Log("■　checkViewScroll");

            pictBox.bManualResize = true;

            pictBox.m_fMagnificationOfMw = fDispRatio;

            // m_fDispRatio is the ratio that CtmPictureBox_Click zooms to from fit-in mode, so it
            // is only updated outside the fit-in window of btnFitin_Click_Func.
            if (m_bFitInZoom == false)
            {
                m_fDispRatio = fDispRatio;
            }

            pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.CenterImage;

            pictBox.setInitialScrollPoint();

            pictBox.HScroll.fValue = pictBox.HScroll.iValue;
            pictBox.VScroll.fValue = pictBox.VScroll.iValue;

            pictBox.setViewScrollAndPict();

            // When the previous mode was zoom, the old view centre wins; the click point is used
            // only otherwise.
            if (!bOldFitIn && (pictBox.HScroll.Visible || pictBox.VScroll.Visible))
            {
                int iMoveScrollX = 0;
                int iMoveScrollY = 0;
                if (pictBox.HScroll.Visible)
                {
                    float f = m_ImageBaseQuickCheck.Width / 2.0F;
                    float f2 = Old.X + (Old.Width / 2.0F);
                    iMoveScrollX = (int)Math.Round((f2 - f) * pictBox.m_fMagnificationOfMw);
                }

                if (pictBox.VScroll.Visible)
                {
                    float Height = m_ImageBaseQuickCheck.Height / 2.0F;
                    float Height2 = Old.Y + (Old.Height / 2.0F);
                    iMoveScrollY = (int)Math.Round((Height2 - Height) * pictBox.m_fMagnificationOfMw);
                }

                draggingMovePictBox(iMoveScrollX, iMoveScrollY);
            }
            else if (!point.IsEmpty)
            {
                // The point is in image coordinates, e.g. image 4000x3000, point (3000, 500),
                // ratio 1 gives X offset 1000 and Y offset −1000, which draggingMovePictBox clamps
                // at the scroll minimum.
                int iMoveScrollX = 0;
                int iMoveScrollY = 0;
                if (pictBox.HScroll.Visible)
                {
                    float f = m_ImageBaseQuickCheck.Width / 2.0F;
                    float f2 = point.X;
                    iMoveScrollX = (int)Math.Round((f2 - f) * pictBox.m_fMagnificationOfMw);
                }

                if (pictBox.VScroll.Visible)
                {
                    float Height = m_ImageBaseQuickCheck.Height / 2.0F;
                    float Height2 = point.Y;
                    iMoveScrollY = (int)Math.Round((Height2 - Height) * pictBox.m_fMagnificationOfMw);
                }

                draggingMovePictBox(iMoveScrollX, iMoveScrollY);
            }

            pictBox.HScroll.Refresh();
            pictBox.VScroll.Refresh();

            pictBox.ResumePaint();
            pictBox.customPaint();
        }

        void CtmPictureBox_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The form cursor is reset to the default both on entering and on leaving the splitter.
        /// </summary>
        void SplChangeDisp_OnMouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        void SplChangeDisp_OnMouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Only in fit-in mode with an image does a resize update the combo text with the smaller
        /// fit ratio; m_fMagnificationOfMw is left as it was.
        /// </summary>
        void CtmPictureBox_OnSizeChanged(object sender, EventArgs e)
        {
            if ((pictBox.Image == null) || (m_mode != EReviewMode.Fitin))
            {
                return;
            }

            float fWidthRatio = (float)pictBox.Width / pictBox.ImageBaseSize.Width;
            float fHeightRatio = (float)pictBox.Height / pictBox.ImageBaseSize.Height;
            m_MultiCtrlRight.ctmCmbZoom.SelectedText = (fWidthRatio < fHeightRatio) ? fWidthRatio.ToString("P1") + " " : fHeightRatio.ToString("P1") + " ";


        }

        /// <summary>
        /// Mouse-up handler: a right release only refreshes the menu state and returns, so
        /// DraggingButton keeps its value until the next mouse down.
        /// </summary>
        void CtmPictureBox_OnContextMenuStrip(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenuSpripOpeningPictBox();
                return;
            }
            else
            {
                // Both positions are set to the release point. CtmPictureBox_Click, which WinForms
                // raises after MouseUp, compares them and uses DraggingOldPos as the click
                // location in fit-in mode.
                if (IsDragging && (DraggingButton == MouseButtons.Left))
                {
                    DraggingOldPos = e.Location;
                    DraggingPos = e.Location;

                    pictBox.customPaint();
                }
            }

            switch (e.Button)
            {
                case MouseButtons.Left:
                    {
                        IsDragging = false;
                        // The origin is recorded only when the pointer is over the drawn image.
                        if (m_mouseSts == MouseState.EnterImage)
                        {
                            OriginX = e.X;
                            OriginY = e.Y;
                        }
                        break;
                    }
            }


            DraggingButton = MouseButtons.None;

            getCursorEachstate();
            // Focus moves to the picture box so that its key handlers get later key presses.
            this.ActiveControl = this.pictBox;
        }

        void CtmPictureBox_OnMouseEnter(object sender, EventArgs e)
        {
            m_mouseSts = MouseState.EnterPictBox;
        }

        void CtmPictureBox_OnMouseLeave(object sender, EventArgs e)
        {
            m_mouseSts = MouseState.Stay;
            getCursorEachstate();
        }

        /// <summary>
        /// Records the pressed button; the drag positions are reset only inside the drawn image,
        /// while a left press starts dragging wherever it lands.
        /// </summary>
        void CtmPictureBox_OnMouseDown(object sender, MouseEventArgs e)
        {
            DraggingButton = e.Button;

            if (checkPictBoxArea(e.X, e.Y))
            {
                DraggingOldPos = e.Location;
                DraggingPos = e.Location;
            }

            switch (DraggingButton)
            {
                case MouseButtons.Left:
                    {
                        IsDragging = true;
                        if (m_mouseSts == MouseState.EnterImage)
                        {
                            OriginX = e.X;
                            OriginY = e.Y;
                        }
                        getCursorEachstate();
                        break;
                    }
            }

            this.ActiveControl = this.pictBox;
        }

        void CtmPictureBox_OnMouseMove(object sender, MouseEventArgs e)
        {
            // Hit test against the drawn image rectangle with rounded edges, inclusive on every
            // side; checkPictBoxArea does the same test on the unrounded values.
            if (Math.Round(pictBox.m_rectDrawMw.X) <= e.X &&
                Math.Round(pictBox.m_rectDrawMw.Y) <= e.Y &&
                Math.Round(pictBox.m_rectDrawMw.X) + Math.Round(pictBox.m_rectDrawMw.Width) >= e.X &&
                Math.Round(pictBox.m_rectDrawMw.Y) + Math.Round(pictBox.m_rectDrawMw.Height) >= e.Y)
            {
                m_mouseSts = MouseState.EnterImage;
            }
            else
            {
                m_mouseSts = MouseState.EnterPictBox;
            }

            // The move is old minus new, so dragging the mouse 10 px right gives moveX −10 and the
            // view follows the hand; fit-in mode does not drag.
            if (IsDragging && (DraggingButton == MouseButtons.Left) && (m_mode != EReviewMode.Fitin))
            {
                Point DragingNewPos = e.Location;
                int moveX = DraggingOldPos.X - DragingNewPos.X;
                int moveY = DraggingOldPos.Y - DragingNewPos.Y;

                draggingMovePictBox(moveX, moveY);
                DraggingOldPos = DragingNewPos;
                pictBox.HScroll.Refresh();
                pictBox.VScroll.Refresh();
            }

            getCursorEachstate();
        }

        /// <summary>
        /// Each fixed-ratio item is skipped when the zoom combo already shows the index paired with
        /// it here: 2 for 25 %, 3 for 50 %, 4 for 100 %, 5 for 200 %, 7 for 400 %.
        /// </summary>
        void Zoom_0250_Click(object sender, System.EventArgs e)
        {
            if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex != 2)
            {
                ZoomPictbox_SelectRatio( 0.25F);
            }
        }

        void Zoom_0500_Click(object sender, System.EventArgs e)
        {
            if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex != 3)
            {
                ZoomPictbox_SelectRatio(0.5F);
            }
        }

        void Zoom_1000_Click(object sender, System.EventArgs e)
        {
            if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex != 4)
            {
                ZoomPictbox_SelectRatio(1F);
            }
        }
        void Zoom_400_Click(object sender, System.EventArgs e)
        {
            if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex != 7)
            {
                ZoomPictbox_SelectRatio(4F);
            }
        }
        void Zoom_200_Click(object sender, System.EventArgs e)
        {
            if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex != 5)
            {
                ZoomPictbox_SelectRatio(2F);
            }
        }
        void Zoom_Fit_Click(object sender, System.EventArgs e)
        {
            btnFitin_Click_Func();
        }
      
        /// <summary>
        /// The wheel scrolls the view by its delta; it does not change the zoom.
        /// </summary>
        void CtmPictureBox_MouseWheel(object sender, MouseEventArgs e)
        {
            pictBox.ScrollFromMouseWheel(e.Delta);
        }

        /// <summary>
        /// Chooses the cursor from mode, pointer position and drag state: in fit-in mode over the
        /// image it is a grasping or open hand when a scroll bar is visible, otherwise the loupe;
        /// in zoom mode over the image it is always the loupe; off the image it is the default.
        /// </summary>
        void getCursorEachstate()
        {
            Cursor curTmp;

            if (m_mode == EReviewMode.Fitin)
            {
                changeCursorShowSts(true);
                if (m_mouseSts == MouseState.EnterImage)
                {
                    if (pictBox.VScroll.Visible || pictBox.HScroll.Visible)
                    {
                        if (IsDragging)
                        {
                            curTmp = m_curHandGrasp;
                        }
                        else
                        {
                            curTmp = m_curHandPalm;
                        }
                    }
                    else
                    {
                        curTmp = m_curLoupePlus;
                    }
                }
                else
                {
                    curTmp = Cursors.Default;
                }
            }
            else
            {
                changeCursorShowSts(true);

                if (m_mouseSts == MouseState.EnterImage)
                {
                    curTmp = m_curLoupePlus;
                }
                else
                {
                    curTmp = Cursors.Default;
                }
            }

            // The cursor is assigned only when it differs, so mouse moves do not reset an
            // unchanged cursor.
            if (this.Cursor != curTmp)
            {
                this.Cursor = curTmp;
            }
        }

        /// <summary>
        /// Inclusive bounds test on the unrounded draw rectangle, e.g. X 100 and width 400 accept
        /// 100 and 500 but reject 500.5.
        /// </summary>
        bool checkPictBoxArea(Double dX, Double dY)
        {
            RectangleF rectDrawMw = pictBox.m_rectDrawMw;

            if (rectDrawMw.X > dX)
            {
                return false;
            }

            if (rectDrawMw.X + rectDrawMw.Width < dX)
            {
                return false;
            }

            if (rectDrawMw.Y > dY)
            {
                return false;
            }

            if (rectDrawMw.Y + rectDrawMw.Height < dY)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// For each axis, a move that keeps the integer value within [iMinimum, iMaximum] is added
        /// to the float value and keeps its fraction; above the maximum the value is set to
        /// iMaximum, below the minimum to 0. For example, iValue 90, maximum 100 and move 20 give
        /// 100.
        /// </summary>
        public void draggingMovePictBox(int moveX, int moveY)
        {
            if (pictBox.HScroll.iValue + moveX <= pictBox.HScroll.iMaximum && pictBox.HScroll.iValue + moveX >= pictBox.HScroll.iMinimum)
            {
                // bOtherInput is set before every write, on both axes, to mark the change as
                // coming from code instead of the scroll bar itself.
                pictBox.HScroll.bOtherInput = true;
                pictBox.HScroll.fValue = pictBox.HScroll.fValue + moveX;
            }
            else if (pictBox.HScroll.iValue + moveX > pictBox.HScroll.iMaximum)
            {
                pictBox.HScroll.bOtherInput = true;
                pictBox.HScroll.fValue = pictBox.HScroll.iMaximum;
            }
            else if (pictBox.HScroll.iValue + moveX < pictBox.HScroll.iMinimum)
            {
                pictBox.HScroll.bOtherInput = true;
                pictBox.HScroll.fValue = 0;
            }
            if (pictBox.VScroll.iValue + moveY <= pictBox.VScroll.iMaximum && pictBox.VScroll.iValue + moveY >= pictBox.VScroll.iMinimum)
            {
                pictBox.VScroll.bOtherInput = true;
                pictBox.VScroll.fValue = pictBox.VScroll.fValue + moveY;
            }
            else if (pictBox.VScroll.iValue + moveY > pictBox.VScroll.iMaximum)
            {
                pictBox.VScroll.bOtherInput = true;
                pictBox.VScroll.fValue = pictBox.VScroll.iMaximum;
            }
            else if (pictBox.VScroll.iValue + moveY < pictBox.VScroll.iMinimum)
            {
                pictBox.VScroll.bOtherInput = true;
                pictBox.VScroll.fValue = 0;
            }

            // Repaints once after both axes are updated.
            pictBox.customPaint();
        }

        /// <summary>
        /// Windows counts ShowCursor calls, so the flag keeps Show and Hide calls paired by calling
        /// them only when the state actually changes.
        /// </summary>
        void changeCursorShowSts(bool sts)
        {
            if (sts && !isCursorShowSts)
            {
                Cursor.Show();
                isCursorShowSts = true;
            }

            if (!sts && isCursorShowSts)
            {
                Cursor.Hide();
                isCursorShowSts = false;
            }
        }

        /// <summary>
        /// Keys pressed on the picture box are passed to the list view, so arrow keys change the
        /// selection; the menu state is then refreshed.
        /// </summary>
        void CtmPictureBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            ctmListView.ExecuteOnKeyDown(e);
            contextMenuSpripOpeningPictBox();
        }

        void CtmPictureBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            ctmListView.ExecuteOnKeyUp(e);
        }

        /// <summary>
        /// Arrow keys become input keys; every other key is explicitly marked as not one.
        /// </summary>
        void CtmPictureBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Left ||
                e.KeyCode == Keys.Right ||
                e.KeyCode == Keys.Up ||
                e.KeyCode == Keys.Down)
            {
                e.IsInputKey = true;
            }
            else
            {
                e.IsInputKey = false;
            }
        }

        /// <summary>
        /// Tells the list view its navigation lost focus, then runs the form's own OnLostFocus with
        /// the same arguments.
        /// </summary>
        protected void CtmPictureBox_OnLostFocus(object sender, EventArgs e)
        {
            ctmListView.SetNavigationLostFocus(e);
            base.OnLostFocus(e);
        }

        /// <summary>
        /// The zoom menu items are enabled only when an image is shown and the loupe lock returned
        /// false; only the returned flag is consulted.
        /// </summary>
        void contextMenuSpripOpeningPictBox()
        {
            int iLock = 0;
            bool bTmp = MainWindow.GetReviewLoupeLock(ref iLock);
            
            bool bRenew = false;
            if (pictBox.Image == null || bTmp)
            {
                bRenew = false;
            }
            else
            {
                bRenew = true;
            }

            mPictBoxZoom50.Enabled = bRenew;
            mPictBoxZoom25.Enabled = bRenew;
            mPictBoxZoomSameSize.Enabled = bRenew;
            mPictBoxZoom400.Enabled = bRenew;
            mPictBoxZoom200.Enabled = bRenew;
            mPictBoxZoomFit.Enabled = bRenew;


            contextMenuStripPictBox.Refresh();
        }
        /// <summary>
        /// Casts the sender, so it must be a CtmPictureBox. A click on the image in fit-in mode
        /// zooms to m_fDispRatio centred on the clicked point, while in zoom mode a click with
        /// equal drag positions returns to fit-in.
        /// </summary>
        private void CtmPictureBox_Click(object sender, EventArgs e)
        {
            CtmPictureBox pictbox = (CtmPictureBox)sender;
            bool bEditPictBox = pictbox.Name.Equals("pictBox");

            if (pictbox.Image != null && m_mouseSts == MouseState.EnterImage)
            {
                if (m_mode == EReviewMode.Fitin)
                {
                    // Control to image coordinates: (click − drawn X) / magnification, e.g. drawn
                    // X 100, click 300 and magnification 0.2 give image X 1000.
                    Point p = new Point((int)((DraggingOldPos.X - Math.Round(pictbox.m_rectDrawMw.X)) / pictbox.m_fMagnificationOfMw), (int)((DraggingOldPos.Y - Math.Round(pictbox.m_rectDrawMw.Y)) / pictbox.m_fMagnificationOfMw));

                    ZoomPictbox_SelectRatio(m_fDispRatio, true, p);
                }
                else
                {
                    if ((DraggingPos.X == DraggingOldPos.X) && (DraggingPos.Y == DraggingOldPos.Y))
                    {
                        btnFitin_Click_Func();
                        DraggingPos = DraggingOldPos;
                    }
                }
            }
        }
    }
}
