/*
 * Draws a preview of a window on a background in the border colour. One of four thickness masks
 * goes on top, and a white wash covers it when the border is off. With animation enabled, setting
 * BorderColor does not change the colour at once. It starts a timer that moves two colour tracks
 * from the old colour to the new one, and OnPaint fills a linear gradient between the tracks, at a
 * random angle, until the fade ends. A colour set during a fade continues from the tracks' current
 * values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElteTro.Frontend.Helpers
{
	/// <summary>
	/// Summary description for BorderPreviewControl.
	/// </summary>
	public class BorderPreviewControl : DevExpress.XtraEditors.XtraUserControl
	{
		private Image windowImage;
		private Image thickMask1;
		private Image thickMask2;
		private Image thickMask3;
		private Image thickMask4;
		private Color borderColor = Color.Red;
		private int thickness = 0;
		/// <summary>
		/// Number of timer ticks a fade lasts; the second track uses half of this value.
		/// </summary>
		private readonly int transition_steps = 40;

		/// <summary>
		/// Per-channel differences, old colour minus new, and the per-tick steps derived from them
		/// for track 1 and track 2.
		/// </summary>
		private float dr, dg, db;
		private float ddr1, ddg1, ddb1;
		private float ddr2, ddg2, ddb2;

		/// <summary>
		/// Current colours of the two gradient ends during a fade, kept as floats so that
		/// fractional steps add up.
		/// </summary>
		private float cr1, cg1, cb1;
		private float cr2, cg2, cb2;

		private bool animation_enabled = true;
		private bool in_transition = false;
		private int transition_count = 0;
		private float transition_angle = 0f;

		private System.Windows.Forms.Timer timer;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private bool _showBorder = true;

		public BorderPreviewControl()
		{
			// Load the graphics resources
			windowImage = ResourceHelper.GetManifestImage("ElteTro.Frontend.artwork.WindowPreviewBaseImage.png");
			thickMask1 = ResourceHelper.GetManifestImage("ElteTro.Frontend.artwork.WindowThicknessMask_1.png");
			thickMask2 = ResourceHelper.GetManifestImage("ElteTro.Frontend.artwork.WindowThicknessMask_2.png");
      		thickMask3 = ResourceHelper.GetManifestImage("ElteTro.Frontend.artwork.WindowThicknessMask_3.png");
			thickMask4 = ResourceHelper.GetManifestImage("ElteTro.Frontend.artwork.WindowThicknessMask_4.png");

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
	      
			// User painting with double buffering avoids flicker while the timer repaints on every
			// tick, and ResizeRedraw re-centres the images after a resize.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);

			// Setup the timer
			timer = new Timer();
			timer.Interval = 10;
			timer.Tick += new EventHandler(Timer_Tick);
		}

		/// <summary>
		/// Set to true if animation is desired
		/// </summary>
		public bool AnimationEnabled
		{
			get {return animation_enabled;}
			set {animation_enabled = value;}
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			FAdd(ref cr1, ddr1, 0, 255);
			FAdd(ref cg1, ddg1, 0, 255);
			FAdd(ref cb1, ddb1, 0, 255);

			// Track 2 stays still while the count is 20 or more, then moves at twice track 1's
			// step; going from 255 to 0, track 1 drops 6.375 per tick and track 2 drops 12.75.
			if (transition_count < (transition_steps / 2))
			{
				FAdd(ref cr2, ddr2, 0, 255);
				FAdd(ref cg2, ddg2, 0, 255);
				FAdd(ref cb2, ddb2, 0, 255);
			}

			transition_count--;

			Invalidate();

			// The last tick brings the count to 0; after that, OnPaint draws the solid
			// BorderColor.
			if (transition_count == 0)
			{
				in_transition = false;
				timer.Stop();
			}
		}

		/// <summary>
		/// Moves v by the size of delta, against its sign, then clamps v to [min, max]. Because
		/// delta is old minus new, this moves v toward the new colour and keeps the channel valid
		/// for Color.FromArgb.
		/// </summary>
		private void FAdd(ref float v, float delta, float min, float max)
		{
			if (delta > 0)
			{
				v = v - delta;
				if (v < min)
				{
					v = min;
				}
			}
			else
			{
				v = v + Math.Abs(delta);

				if (v > max)
				{
					v = max;
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Paint the border color

			using (SolidBrush bgBrush = new SolidBrush(BorderColor))
			{
				if (in_transition)
				{
					Color c1 = Color.FromArgb((int) cr1, (int) cg1, (int) cb1);
					Color c2 = Color.FromArgb((int) cr2, (int) cg2, (int) cb2);			
	
					using (System.Drawing.Drawing2D.LinearGradientBrush lgBrush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, c1, c2, transition_angle))
					{
						e.Graphics.FillRectangle(lgBrush, e.ClipRectangle);
					}
				} 
				else
				{
					e.Graphics.FillRectangle(bgBrush, e.ClipRectangle);
				}
			}

			DrawImageCentered(windowImage, e);

			// Thickness 0 to 3 picks a mask; any other value draws no mask.
			switch (thickness)
			{
				case 0:
					DrawImageCentered(thickMask1, e);
					break;
				case 1:
					DrawImageCentered(thickMask2, e);
					break;
				case 2:
					DrawImageCentered(thickMask3, e);
					break;
				case 3:
					DrawImageCentered(thickMask4, e);
					break;
			}

			if (!ShowBorder)
			{		
				// With alpha 160, the preview shows faintly through the white wash.
				using (SolidBrush white40 = new SolidBrush(Color.FromArgb(160, 255, 255, 255)))
				{
					e.Graphics.FillRectangle(white40, e.ClipRectangle);
				}
			}			
		}

		private void DrawImageCentered(Image image, PaintEventArgs e)
		{
			int w = ClientRectangle.Width;
			int h = ClientRectangle.Height;

			// Centres the image in the client area; a 206 by 132 area and a 180 by 100 image
			// give an offset of 13, 16.
			int dw = (w - image.Size.Width) / 2;
			int dh = (h - image.Size.Height) / 2;

			e.Graphics.DrawImage(image, new Point(ClientRectangle.X + dw, ClientRectangle.Y + dh));			
		}

		private void DrawImageCenteredOpacity(Image image, PaintEventArgs e, int opacity)
		{
			DrawImageCentered(image, e);
		}

		public bool ShowBorder
		{
			get {return _showBorder;}
			set 
			{
				_showBorder = value;
				Invalidate();
			}
		}

		public int Thickness
		{
			get {return thickness;}
			set 
			{
				thickness = value;
				Invalidate();
			}
		}

		public Color BorderColor
		{
			get {return borderColor;}
			set 
			{
				// Do the animation
				Color new_color = value;
				
				if (animation_enabled == false)
				{
					borderColor = new_color;
					Invalidate();
					return;
				}					

				// During a fade the steps are measured from the tracks' current values, so the
				// colour turns toward the new target without a jump.
				if (in_transition)
				{
					dr = cr1 - new_color.R;
					dg = cg1 - new_color.G;
					db = cb1 - new_color.B;
					ddr1 = dr / transition_steps;
					ddg1 = dg / transition_steps;
					ddb1 = db / transition_steps;

					dr = cr2 - new_color.R;
					dg = cg2 - new_color.G;
					db = cb2 - new_color.B;
					ddr2 = dr / (transition_steps/2);
					ddg2 = dg / (transition_steps/2);
					ddb2 = db / (transition_steps/2);
				}
				else
				{                        
					dr = borderColor.R - new_color.R;
					dg = borderColor.G - new_color.G;
					db = borderColor.B - new_color.B;
					ddr1 = dr / transition_steps;
					ddg1 = dg / transition_steps;
					ddb1 = db / transition_steps;
					ddr2 = dr / (transition_steps/2);
					ddg2 = dg / (transition_steps/2);
					ddb2 = db / (transition_steps/2);
				}

				if (!in_transition)
				{
					cr1 = borderColor.R;
					cg1 = borderColor.G;
					cb1 = borderColor.B;
					cr2 = borderColor.R;
					cg2 = borderColor.G;
					cb2 = borderColor.B;

					// The angle, 0 to 359 degrees, is chosen once for each new fade and is kept
					// when a running fade gets a new target.
					Random r = new Random();
					transition_angle = r.Next() % 360;
				}

				// Resetting the count makes every change, including one made during a fade, last
				// the full 40 ticks.
				transition_count = transition_steps;
				
				borderColor = new_color;

				// The timer is started only for a new fade; a fade already running keeps its timer
				// going.
				if (!in_transition)
				{
					in_transition = true;
					timer.Start();		
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(timer != null)
				{
					timer.Stop();
					timer.Dispose();
				}
				if(components != null)
				{					
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BorderPreviewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "BorderPreviewControl";
			this.Size = new System.Drawing.Size(206, 132);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
