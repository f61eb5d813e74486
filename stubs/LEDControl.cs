// Stand-in for the outside LED control (namespace LEDControl) that the monitor shows for each GPIO pin:
// paints the LED in its on or off colour by Mode; only the members the monitor sets.
using System.Drawing;
using System.Windows.Forms;

namespace LEDControl
{
	public class LEDControl : Control
	{
		public enum ItemModes { LED, LED_On };

		ItemModes mode = ItemModes.LED;

		public Color BezelColor = Color.Black;
		public Color HighLightColor = Color.WhiteSmoke;
		public Color LedColorOff = Color.LightGray;
		public Color LEDColorOn = Color.Lime;

		public ItemModes Mode
		{
			get { return mode; }
			set
			{
				mode = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = new Rectangle(1, 1, Width - 3, Height - 3);
			using (Brush b = new SolidBrush(mode == ItemModes.LED_On ? LEDColorOn : LedColorOff))
				e.Graphics.FillEllipse(b, r);
			using (Brush h = new SolidBrush(HighLightColor))
				e.Graphics.FillEllipse(h, r.X + r.Width / 4, r.Y + r.Height / 4, r.Width / 4, r.Height / 4);
			using (Pen p = new Pen(BezelColor))
				e.Graphics.DrawEllipse(p, r);
			base.OnPaint(e);
		}
	}
}
