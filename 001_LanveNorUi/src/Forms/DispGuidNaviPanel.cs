/*
 * A navigator palette that shows a thumbnail of the image. A red rectangle on it marks the area
 * shown in the main view, and a blue rectangle marks the loupe-lock area. Setting clGuideParam
 * hands the panel the data it needs: both thumbnails, the base and shoot sizes, the crop
 * rectangles and the owning form. The setter then goes through chkProcessMode_CheckedChanged to
 * UpdateThumbnail, which swaps the thumbnail and calls setCropPanelEnable,
 * setLoupeLockPanelEnable, setImageFileInfo and setNaviCrop in that order. Dragging the red
 * rectangle pans the main view through the form and keeps the rectangle inside the thumbnail. The
 * public methods read m_clGuideParam, so clGuideParam must be set before they are called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using LanveNor.Properties;
using FileIOManager = LanveNor.Manager.FileIOManager;

namespace LanveNor.Ui.Forms
{
	public class DispGuidNaviPanel : CtmPalettePanel
	{
		/// <summary>
		/// Cache of the last computed image rectangle; rectPictBoxImage returns it if recomputing
		/// throws.
		/// </summary>
		private Rectangle m_rectPictBoxImage = Rectangle.Empty;

		/// <summary>
		/// Cursor position in screen coordinates at the previous drag event. Screen coordinates are
		/// used because the crop panel moves under the cursor, so positions relative to the panel
		/// would drift.
		/// </summary>
		private Point m_pointOld = Point.Empty;

		private IContainer components;

		private CtmCheckBox chkProcessMode;

		private CtmButtonRepair btnLoupeLock;

		private GeneralPurposeControl ctmPictureBox;

		private CtmGuideCropPanel pnlCropArea;

		private CtmGuideCropPanel pnlLoupeLockCrop;

		/// <summary>
		/// Thumbnail size, copied in ctmPictureBox_BackgroundImageChanged. It is the scale base in
		/// setNaviCrop and the size that getImageRectangle centres.
		/// </summary>
		private int iNaviImageWidth
		{
			get;
			set;
		}

		private int iNaviImageHeight
		{
			get;
			set;
		}

		private GuideParamBase m_clGuideParam
		{
			get;
			set;
		}

		/// <summary>
		/// Recomputes on every read and stores the result in the cache.
		/// </summary>
		public Rectangle rectPictBoxImage
		{
			get
			{
				try
				{
					return m_rectPictBoxImage = getImageRectangle();
				}
				catch (Exception)
				{
					return m_rectPictBoxImage;
				}
			}
		}

		private bool IsDragging
		{
			get;
			set;
		}

		private MouseButtons DraggingButton
		{
			get;
			set;
		}

		/// <summary>
		/// Base width divided by thumbnail width, set by setNaviCrop. It stays 0 until setNaviCrop
		/// has scaled once, so a drag before then pans the main view by 0.
		/// </summary>
		private float m_fThumbToBase
		{
			get;
			set;
		}

		/// <summary>
		/// The value must not be null, since bColorPrev is read from it at once. The refresh in
		/// setGuideParam runs only when clsAdjustParam is already present.
		/// </summary>
		public GuideParamBase clGuideParam
		{
			set
			{
				m_clGuideParam = value;
				chkProcessMode.Checked = m_clGuideParam.bColorPrev;
				setGuideParam();
			}
		}

		/// <summary>
		/// Centres the thumbnail inside the picture box, matching its ImageLayout.Center. With a
		/// 216 px box and a 200 px thumbnail, X is 8. A 240 px thumbnail gives negative spare, so X
		/// is 0. Returns Empty when there is no image.
		/// </summary>
		private Rectangle getImageRectangle()
		{
			try
			{
				if (ctmPictureBox.BackgroundImage == null)
				{
					return Rectangle.Empty;
				}
				Rectangle result = Rectangle.Empty;
				int spare;
				if ((spare = ctmPictureBox.Width - iNaviImageWidth) <= 0)
				{
					result.X = 0;
				}
				else
				{
					result.X = spare / 2;
				}
				if ((spare = ctmPictureBox.Height - iNaviImageHeight) <= 0)
				{
					result.Y = 0;
				}
				else
				{
					result.Y = spare / 2;
				}
				result.Width = iNaviImageWidth;
				result.Height = iNaviImageHeight;
				return result;
			}
			catch
			{
				return Rectangle.Empty;
			}
		}

		/// <summary>
		/// The handler is attached after InitializeComponent, so setting Checked during
		/// initialisation reaches no subscriber.
		/// </summary>
		public DispGuidNaviPanel()
		{
			InitializeComponent();
			ctmPictureBox.BackgroundImage = null;
			pnlCropArea.Visible = false;
			chkProcessMode.CheckedChanged += chkProcessMode_CheckedChanged;
		}

		/// <summary>
		/// Enables the checkbox for JPEG, for FOVb with version at or above 0x30000, and for NON. A
		/// lower-version FOVb and any other type fall through to disabled. FileInfo must be
		/// non-null, which UpdateThumbnail checks first.
		/// </summary>
		public void setImageFileInfo()
		{
			if (m_clGuideParam.FileInfo.FileType == FileIOManager.EmFileType.FOVb || m_clGuideParam.FileInfo.FileType == FileIOManager.EmFileType.JPEG)
			{
				if (0x30000u <= m_clGuideParam.FileInfo.version || m_clGuideParam.FileInfo.FileType == FileIOManager.EmFileType.JPEG)
				{
					chkProcessMode.Enabled = true;
					return;
				}
			}
			else if (m_clGuideParam.FileInfo.FileType == FileIOManager.EmFileType.NON || m_clGuideParam.FileInfo.FileType == FileIOManager.EmFileType.FOVb)
			{
				chkProcessMode.Enabled = true;
				return;
			}
			chkProcessMode.Enabled = false;
		}

		/// <summary>
		/// setGuideParam also calls this with null arguments, so sender and e are never read.
		/// </summary>
		private void chkProcessMode_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
		{
			if (m_clGuideParam != null)
			{
				m_clGuideParam.bColorPrev = chkProcessMode.Checked;
				UpdateThumbnail();
			}
			else
			{
				pnlCropArea.Visible = false;
			}
		}

		/// <summary>
		/// Skipped while the base size is unknown, since setNaviCrop divides by the base width.
		/// </summary>
		public void updateNaviRectReshow()
		{
			Rectangle rectCrop = m_clGuideParam.RectCrop;
			if (m_clGuideParam.SizeBaseImage != Size.Empty)
			{
				setNaviCrop(m_clGuideParam.RectCrop, m_clGuideParam.SizeBaseImage, pnlCropArea);
			}
		}

		/// <summary>
		/// Ends any drag and restores the idle solid red border. Unlike MouseUp, it does not notify
		/// the form.
		/// </summary>
		private void pnlCropArea_MouseLeave(object sender, EventArgs e)
		{
			DraggingButton = MouseButtons.None;
			IsDragging = false;
			pnlCropArea.BorderStyle = LanveNor.Ui.Control.BorderStyle.Solid;
			pnlCropArea.BorderColor = Color.Red;
			pnlCropArea.Refresh();
		}

		public event MouseEventHandler up;

		/// <summary>
		/// After resetting the drag state, forwards the event to the form with the crop panel as
		/// sender.
		/// </summary>
		private void pnlCropArea_MouseUp(object sender, MouseEventArgs e)
		{
			DraggingButton = MouseButtons.None;
			IsDragging = false;
			pnlCropArea.BorderStyle = LanveNor.Ui.Control.BorderStyle.Solid;
			pnlCropArea.BorderColor = Color.Red;
			pnlCropArea.Refresh();
			m_clGuideParam.clForm.pictBox_MouseUpFuncSC(sender, e);
		}

		/// <summary>
		/// Only a drag started with the left button moves anything. The border becomes dashed black
		/// the first time through, and the sign flip below makes dx and dy the new position minus
		/// the old. Events with no movement skip the pan and the repaint.
		/// </summary>
		private void pnlCropArea_MouseMove(object sender, MouseEventArgs e)
		{
			if (IsDragging)
			{
				if (pnlCropArea.BorderStyle != LanveNor.Ui.Control.BorderStyle.Dash)
				{
					pnlCropArea.BorderStyle = LanveNor.Ui.Control.BorderStyle.Dash;
					pnlCropArea.BorderColor = Color.Black;
				}
				Point position = Cursor.Position;
				int dx = m_pointOld.X - position.X;
				int dy = m_pointOld.Y - position.Y;
				if (1.0 <= Math.Abs(dx) || 1.0 <= Math.Abs(dy))
				{
					dx = -dx;
					dy = -dy;
					// The main view is panned by the thumbnail delta scaled up by m_fThumbToBase. With a
					// base image 6000 wide and a thumbnail 200 wide, a 3 px drag pans the main
					// view by 90 px.
					m_clGuideParam.clForm.draggingMovePictBox((int)Math.Round((float)dx * m_fThumbToBase), (int)Math.Round((float)dy * m_fThumbToBase));
					// Clamp to the thumbnail. With X offset 8, a 200 px image, a 50 px panel at X
					// 155 and dx +5, the right edge would reach 210, past 208, so newX becomes
					// 158.
					int newX;
					if (pnlCropArea.Location.X + dx < rectPictBoxImage.X)
					{
						newX = rectPictBoxImage.X;
					}
					else if (pnlCropArea.Location.X + pnlCropArea.Width + dx > rectPictBoxImage.X + ctmPictureBox.BackgroundImage.Width)
					{
						newX = rectPictBoxImage.X + ctmPictureBox.BackgroundImage.Width - pnlCropArea.Width;
					}
					else
					{
						newX = pnlCropArea.Location.X + dx;
					}
					int newY;
					if (pnlCropArea.Location.Y + dy < rectPictBoxImage.Y)
					{
						newY = rectPictBoxImage.Y;
					}
					else if (pnlCropArea.Location.Y + pnlCropArea.Height + dy > rectPictBoxImage.Y + ctmPictureBox.BackgroundImage.Height)
					{
						newY = rectPictBoxImage.Y + ctmPictureBox.BackgroundImage.Height - pnlCropArea.Height;
					}
					else
					{
						newY = pnlCropArea.Location.Y + dy;
					}
					pnlCropArea.Location = new Point(newX, newY);
					pnlCropArea.Refresh();
					ctmPictureBox.Refresh();
				}
				// Updated on every drag event so the next delta starts from here.
				m_pointOld = position;
			}
		}

		/// <summary>
		/// Any button is recorded, but only the left button starts a drag.
		/// </summary>
		private void pnlCropArea_MouseDown(object sender, MouseEventArgs e)
		{
			DraggingButton = e.Button;
			if (DraggingButton == MouseButtons.Left)
			{
				IsDragging = true;
			}
			m_pointOld = Cursor.Position;
		}

		public bool thumbnailCallback()
		{
			return false;
		}

		/// <summary>
		/// Until adjust parameters exist, the panel keeps its current state.
		/// </summary>
		private void setGuideParam()
		{
			if (m_clGuideParam.clsAdjustParam != null)
			{
				chkProcessMode_CheckedChanged(null, null);
			}
		}

		/// <summary>
		/// Maps the button's switch state to a loupe-lock status, then asks the form to apply it.
		/// </summary>
		private void btnLoupeLock_Click(object sender, EventArgs e)
		{
			if (btnLoupeLock.bSwitchStatus)
			{
				m_clGuideParam.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE;
			}
			else
			{
				m_clGuideParam.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL;
			}
			m_clGuideParam.clForm.revfuncChangeLoupeLockMode(false);
		}

		/// <summary>
		/// Maps a base-image rectangle into picture-box coordinates with a single width ratio for
		/// both axes. With base 6000 and thumbnail 200, a rectangle at X 3000 and 1200 wide becomes
		/// 40 wide at 100 plus the centring offset. A hidden panel is never shown here, so
		/// setCropPanelEnable must make it visible first. Nothing happens during a drag, so the
		/// user's position is not overwritten. Only the height is trimmed to the box.
		/// </summary>
		private void setNaviCrop(Rectangle rect, Size baseSize, CtmGuideCropPanel pnl)
		{
			if (ctmPictureBox.BackgroundImage == null || !pnl.Visible || ctmPictureBox.BackgroundImage.PixelFormat == PixelFormat.Undefined)
			{
				pnl.Visible = false;
			}
			else if (m_clGuideParam.clForm.eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END && !IsDragging)
			{
				float fBaseToThumb = (float)iNaviImageWidth / (float)baseSize.Width;
				m_fThumbToBase = (float)baseSize.Width / (float)iNaviImageWidth;
				pnl.Width = (int)Math.Round((float)rect.Width * fBaseToThumb);
				pnl.Height = (int)Math.Round((float)rect.Height * fBaseToThumb);
				pnl.Location = new Point((int)Math.Round((float)rect.X * fBaseToThumb) + rectPictBoxImage.X, (int)Math.Round((float)rect.Y * fBaseToThumb) + rectPictBoxImage.Y);
				if (pnl.Location.Y + pnl.Height > ctmPictureBox.Size.Height)
				{
					pnl.Height = ctmPictureBox.Size.Height - pnl.Location.Y;
				}
				ctmPictureBox.Refresh();
			}
		}

		/// <summary>
		/// A null image keeps the previous size.
		/// </summary>
		private void ctmPictureBox_BackgroundImageChanged(object sender, EventArgs e)
		{
			if (ctmPictureBox.BackgroundImage != null)
			{
				iNaviImageWidth = ctmPictureBox.BackgroundImage.Width;
				iNaviImageHeight = ctmPictureBox.BackgroundImage.Height;
			}
		}

		/// <summary>
		/// The red rectangle appears only when the checkbox matches the process mode: checked with
		/// colour, or unchecked with mono. Before the form reaches REQUESTPROCESS_END, the
		/// rectangle covers the whole centred thumbnail.
		/// </summary>
		private void setCropPanelEnable()
		{
			if (ctmPictureBox.BackgroundImage == null || m_clGuideParam.clsAdjustParam == null)
			{
				pnlCropArea.Enabled = false;
				pnlCropArea.Visible = false;
			}
			else if (m_clGuideParam.clForm.eRevWindowSts != E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)
			{
				if ((chkProcessMode.Checked && m_clGuideParam.clsAdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) || (!chkProcessMode.Checked && m_clGuideParam.clsAdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_MONO))
				{
					pnlCropArea.Enabled = true;
					pnlCropArea.Visible = true;
					pnlCropArea.Location = new Point(ctmPictureBox.Width / 2 - ctmPictureBox.BackgroundImage.Width / 2, ctmPictureBox.Height / 2 - ctmPictureBox.BackgroundImage.Height / 2);
					pnlCropArea.Width = ctmPictureBox.BackgroundImage.Width;
					pnlCropArea.Height = ctmPictureBox.BackgroundImage.Height;
				}
				else
				{
					pnlCropArea.Enabled = false;
					pnlCropArea.Visible = false;
				}
			}
			else if ((chkProcessMode.Checked && m_clGuideParam.clsAdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) || (!chkProcessMode.Checked && m_clGuideParam.clsAdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_MONO))
			{
				switch (m_clGuideParam.eLoupeLockStatus)
				{
				case E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE:
					pnlCropArea.Enabled = true;
					pnlCropArea.Visible = true;
					break;
					pnlCropArea.Enabled = false;
					pnlCropArea.Visible = true;
					break;
				case E_LOUPELOCK_STATUS.E_LOUPELOCK_DISABLE:
					pnlCropArea.Enabled = true;
					pnlCropArea.Visible = true;
					break;
				default:
					pnlCropArea.Enabled = true;
					pnlCropArea.Visible = true;
					break;
				}
			}
			else
			{
				pnlCropArea.Enabled = false;
				pnlCropArea.Visible = false;
			}
		}

		/// <summary>
		/// Picker mode forces loupe lock off and marks it DISABLE. When ACTIVE, setNaviCrop runs
		/// with sizeImageShoot, which also resets m_fThumbToBase from that size.
		/// </summary>
		private void setLoupeLockPanelEnable()
		{
			bool isPickerMode = m_clGuideParam.clForm.checkPickerMode();
			if (!isPickerMode)
			{
				switch (m_clGuideParam.eLoupeLockStatus)
				{
				case E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE:
					if ((chkProcessMode.Checked && m_clGuideParam.clsAdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) || (!chkProcessMode.Checked && m_clGuideParam.clsAdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_MONO))
					{
						pnlLoupeLockCrop.Visible = true;
					}
					else
					{
						pnlLoupeLockCrop.Visible = false;
					}
					btnLoupeLock.bSwitchStatus = true;
					setNaviCrop(m_clGuideParam.rectLoupeLock, m_clGuideParam.sizeImageShoot, pnlLoupeLockCrop);
					break;
					pnlLoupeLockCrop.Visible = false;
					btnLoupeLock.bSwitchStatus = true;
					break;
				case E_LOUPELOCK_STATUS.E_LOUPELOCK_DISABLE:
					pnlLoupeLockCrop.Visible = false;
					btnLoupeLock.bSwitchStatus = false;
					btnLoupeLock.Enabled = false;
					break;
				default:
					btnLoupeLock.Enabled = m_clGuideParam.bLoupeMode;
					pnlLoupeLockCrop.Visible = false;
					btnLoupeLock.bSwitchStatus = false;
					break;
				}
			}
			else
			{
				m_clGuideParam.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_DISABLE;
				pnlLoupeLockCrop.Visible = false;
				btnLoupeLock.bSwitchStatus = false;
				btnLoupeLock.Enabled = false;
			}
		}

		/// <summary>
		/// The crop placement runs last so that, when it applies, m_fThumbToBase ends up based on
		/// SizeBaseImage rather than on the loupe-lock size.
		/// </summary>
		private void UpdateThumbnail()
		{
			if (m_clGuideParam != null)
			{
				if (chkProcessMode.Checked)
				{
					ctmPictureBox.BackgroundImage = m_clGuideParam.imageNaviColor;
				}
				else
				{
					ctmPictureBox.BackgroundImage = m_clGuideParam.imageNaviMono;
				}
				setCropPanelEnable();
				setLoupeLockPanelEnable();
				if (m_clGuideParam.FileInfo != null)
				{
					setImageFileInfo();
				}
				if (Size.Empty != m_clGuideParam.SizeBaseImage)
				{
					Rectangle rectCrop = m_clGuideParam.RectCrop;
					setNaviCrop(m_clGuideParam.RectCrop, m_clGuideParam.SizeBaseImage, pnlCropArea);
				}
			}
			else
			{
				pnlCropArea.Visible = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both crop panels are children of the picture box, so their locations are in its
		/// coordinate space. That is why the offsets from getImageRectangle are added. Colour
		/// preview starts checked, and the loupe-lock button starts disabled.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DispGuidNaviPanel));
			chkProcessMode = new CtmCheckBox();
			btnLoupeLock = new CtmButtonRepair();
			ctmPictureBox = new GeneralPurposeControl();
			pnlLoupeLockCrop = new CtmGuideCropPanel();
			pnlCropArea = new CtmGuideCropPanel();
			ctmPictureBox.SuspendLayout();
			SuspendLayout();
			BtnPaletteOpen.FlatAppearance.BorderSize = 0;
			BtnPaletteOpen.FlatAppearance.CheckedBackColor = Color.Transparent;
			BtnPaletteOpen.FlatAppearance.MouseDownBackColor = Color.Transparent;
			BtnPaletteOpen.FlatAppearance.MouseOverBackColor = Color.Transparent;
			BtnPaletteOpen.Image = (Image)resources.GetObject("BtnPaletteOpen.Image");
			BtnPaletteOpen.TabIndex = 0;
			LblPaletteTilete.TabIndex = 2;
			LblPaletteTilete.TabStop = false;
			chkProcessMode.BackColor = Color.Transparent;
			chkProcessMode.Checked = true;
			chkProcessMode.ForeColor = Color.WhiteSmoke;
			chkProcessMode.Image = (Image)resources.GetObject("chkProcessMode.Image");
			chkProcessMode.Location = new Point(65, 266);
			chkProcessMode.Name = "chkProcessMode";
			chkProcessMode.Size = new Size(161, 21);
			chkProcessMode.TabIndex = 1;
			chkProcessMode.Text = "E_STR_ADJ_NAVI_COLOR_PREV";
			btnLoupeLock.AutoSize = true;
			btnLoupeLock.BackColor = Color.Transparent;
			btnLoupeLock.BackgroundImage = Resources.Lopelock_Stay;
			btnLoupeLock.BackgroundImageLayout = ImageLayout.None;
			btnLoupeLock.bSwitch = true;
			btnLoupeLock.bSwitchStatus = false;
			btnLoupeLock.Enabled = false;
			btnLoupeLock.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
			btnLoupeLock.ImageClick = Resources.Lopelock_OnRollover;
			btnLoupeLock.ImageNonActive = Resources.Lopelock_non_active;
			btnLoupeLock.ImageRollover = Resources.Lopelock_Rollover;
			btnLoupeLock.ImageRolloverOn = Resources.Lopelock_OnRollover;
			btnLoupeLock.ImageStay = Resources.Lopelock_Stay;
			btnLoupeLock.ImageStayOn = Resources.Lopelock_OnStay;
			btnLoupeLock.IsIsSpecialUiEnable = false;
			btnLoupeLock.IsIsSpecialUiEnableEx = false;
			btnLoupeLock.Location = new Point(10, 256);
			btnLoupeLock.Name = "btnLoupeLock";
			btnLoupeLock.Size = new Size(35, 34);
			btnLoupeLock.TabIndex = 2;
			btnLoupeLock.TabStop = false;
			btnLoupeLock.ToolTipText = null;
			btnLoupeLock.Click += btnLoupeLock_Click;
			ctmPictureBox.BackgroundImageLayout = ImageLayout.Center;
			ctmPictureBox.Controls.Add(pnlLoupeLockCrop);
			ctmPictureBox.Controls.Add(pnlCropArea);
			ctmPictureBox.Location = new Point(10, 34);
			ctmPictureBox.Name = "ctmPictureBox";
			ctmPictureBox.Size = new Size(216, 216);
			ctmPictureBox.TabIndex = 2;
			ctmPictureBox.TabStop = false;
			ctmPictureBox.BackgroundImageChanged += ctmPictureBox_BackgroundImageChanged;
			pnlLoupeLockCrop.BackColor = Color.Transparent;
			pnlLoupeLockCrop.BorderColor = Color.Blue;
			pnlLoupeLockCrop.BorderStyle = LanveNor.Ui.Control.BorderStyle.Solid;
			pnlLoupeLockCrop.Location = new Point(98, 66);
			pnlLoupeLockCrop.MinimumSize = new Size(4, 4);
			pnlLoupeLockCrop.Name = "pnlLoupeLockCrop";
			pnlLoupeLockCrop.Padding = new Padding(1, 1, 1, 1);
			pnlLoupeLockCrop.Size = new Size(44, 36);
			pnlLoupeLockCrop.TabIndex = 1;
			pnlLoupeLockCrop.Visible = false;
			pnlCropArea.BackColor = Color.Transparent;
			pnlCropArea.BackgroundImageLayout = ImageLayout.None;
			pnlCropArea.BorderColor = Color.Red;
			pnlCropArea.BorderStyle = LanveNor.Ui.Control.BorderStyle.Solid;
			pnlCropArea.Location = new Point(43, 88);
			pnlCropArea.MinimumSize = new Size(4, 4);
			pnlCropArea.Name = "pnlCropArea";
			pnlCropArea.Padding = new Padding(1, 1, 1, 1);
			pnlCropArea.Size = new Size(135, 74);
			pnlCropArea.TabIndex = 0;
			pnlCropArea.Visible = false;
			pnlCropArea.MouseDown += pnlCropArea_MouseDown;
			pnlCropArea.MouseLeave += pnlCropArea_MouseLeave;
			pnlCropArea.MouseMove += pnlCropArea_MouseMove;
			pnlCropArea.MouseUp += pnlCropArea_MouseUp;
			AutoScaleMode = AutoScaleMode.None;
			BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
			Controls.Add(ctmPictureBox);
			Controls.Add(btnLoupeLock);
			Controls.Add(chkProcessMode);
			Name = "DispGuidNaviPanel";
			Size = new Size(236, 300);
			Controls.SetChildIndex(chkProcessMode, 0);
			Controls.SetChildIndex(BtnPaletteOpen, 0);
			Controls.SetChildIndex(LblPaletteTilete, 0);
			Controls.SetChildIndex(btnLoupeLock, 0);
			Controls.SetChildIndex(ctmPictureBox, 0);
			ctmPictureBox.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
