using System;
using System.Drawing;
using System.Windows.Forms;

namespace Hush
{
	/// <summary>
	/// Mode picker: three pictures, Silent, Vibrate and Flight, each with its label under it. A tap
	/// on a picture selects that mode, and the selected picture is shown sunk on a highlight.
	/// </summary>
	public class ButtonStrip : System.Windows.Forms.UserControl
	{
		public PictureBox[] pictures = new PictureBox[3];
		public Label[] labels = new Label[3];
		/// <summary>
		/// The selected mode: 0 Silent, 1 Vibrate, 2 Flight.
		/// </summary>
		public int selectedItem;

		public ButtonStrip()
		{
			string[] names = {"Silent", "Vibrate", "Flight"};
			for(int i=0; i<3; i++)
			{
				// The art is missing, so each picture is a blank placeholder.
				pictures[i]=new PictureBox();
				pictures[i].Location=new Point(i*45+6, 0);
				pictures[i].Size=new Size(33, 33);
				pictures[i].Click+=new EventHandler(picture_Click);
				labels[i]=new Label();
				labels[i].Font=new Font("Tahoma", 8F, FontStyle.Regular);
				labels[i].Location=new Point(i*45, 34);
				labels[i].Size=new Size(45, 16);
				labels[i].Text=names[i];
				labels[i].TextAlign=ContentAlignment.TopCenter;
				Controls.Add(pictures[i]);
				Controls.Add(labels[i]);
			}
			SetSelectedIndex(0);
		}

		public void SetSelectedIndex(int index)
		{
			selectedItem=index;
			for(int i=0; i<3; i++)
			{
				pictures[i].BorderStyle=(i==index) ? BorderStyle.Fixed3D : BorderStyle.FixedSingle;
				pictures[i].BackColor=(i==index) ? SystemColors.Highlight : SystemColors.Window;
			}
		}

		private void picture_Click(object sender, EventArgs e)
		{
			SetSelectedIndex(Array.IndexOf(pictures, sender));
		}
	}
}
