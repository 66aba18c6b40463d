/*
 * A WinForms control that removes linear trends from the signal channels the user attaches, either
 * by dragging a channel name onto the channel button or by picking channels in a dialog. Pressing
 * Process starts a BackgroundWorker. Its DoWork cuts each channel into adjacent segments and
 * removes each segment's slope, using either a least-squares fit or a line through the segment's
 * end samples. It then shifts each segment so it joins the previous one without a step. Results go
 * to a new data cache level or replace the current one, and on completion the main view is redrawn
 * and the host form is closed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using signalViewer;

namespace plugins_package_1
{
	public partial class SVP_Detrend : UserControl
	{
		/// <summary>
		/// Mark selection used when segments come from marks; DoWork returns at once in that mode
		/// if it is null or empty.
		/// </summary>
		List<selectionMember> marksList;
		/// <summary>
		/// Channels to process in the order they were added; the first one's first cache level sets
		/// the segment boundaries for all of them.
		/// </summary>
		private List<graphPanel> linkedChannels = new List<graphPanel>();
		string marksFilter = "";
		/// <summary>
		/// Stays null until a run finishes, which is how the paint handler tells whether any result
		/// exists.
		/// </summary>
		private object result;
		/// <summary>
		/// Last percentage from the worker, shown by the paint handler while the worker is busy.
		/// </summary>
		float bgwPercentDone;
		/// <summary>
		/// Set at the end of DoWork, so anything waiting on it is released once the processing has
		/// finished.
		/// </summary>
		ManualResetEvent COMRE = new ManualResetEvent(false);
		/// <summary>
		/// Main window, assigned in the Load handler only when the control sits on a form; channel
		/// lookups by name go through it.
		/// </summary>
		private mainView mv;
		public string helpNamedDest = @"SignalPlant.indd:Detrend:299";
		public string helpFile = "SignalPlant.pdf";
		#region Windows modified code
		private IContainer components;

		private System.Windows.Forms.Button btChannels;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Button btProcess;
		private System.Windows.Forms.PictureBox pbx;
		private System.ComponentModel.BackgroundWorker bgw;
		private System.Windows.Forms.Button btMarks;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.NumericUpDown nudFN;
		private System.Windows.Forms.RadioButton rbUM;
		private System.Windows.Forms.RadioButton rbFN;
		private System.Windows.Forms.CheckBox chbDc;
		private System.Windows.Forms.ProgressBar pgb;
		private System.Windows.Forms.CheckBox chbBZ;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton rbLR;

		#endregion
		public string getDeveloperInfo () {
			return "Example Author, Example Institute, 2015";
		}

		public string getDescription () {
			return @"Detrend plugin";
		}

		public string getCategory () {
			return "Filters";
		}

		public string getName () {
			return @"Detrend";
		}

		/// <summary>
		/// Called from outside to bring the button texts and preview back in line with the current
		/// channel and mark lists.
		/// </summary>
		public void doExternalRefresh () {
			refrControls();
			doPreviewWork();
		}

		public void presetBeforeLoaded () {
		}

		public void presetLoaded () {
			refrControls();
		}

		/// <summary>
		/// Rebuilds the button captions from the channel count, worker state and mark count;
		/// Process stays disabled until at least one channel is attached.
		/// </summary>
		private void refrControls () {
			btChannels.Text = "";
			if (linkedChannels.Count == 0) btChannels.Text = "Drag a channel here or click";
			if (linkedChannels.Count == 1) btChannels.Text = "Channel : " + linkedChannels[0].channelName;
			if (linkedChannels.Count > 1) btChannels.Text = linkedChannels.Count.ToString() + " channels were chosen";

			btProcess.Enabled = linkedChannels.Count > 0;
			// CancelAsync does not stop the worker at once, so while a cancel is pending the
			// button says to wait rather than offering Cancel again.
			if (bgw.IsBusy && bgw.CancellationPending) btProcess.Text = "Wait for cancellation";
			if (bgw.IsBusy && !bgw.CancellationPending) btProcess.Text = "Cancel";
			if (!bgw.IsBusy) btProcess.Text = "Process";

			if (marksList != null && marksList.Count > 0) {
				btMarks.Text = marksList.Count.ToString() + " marks selected";
			} else
				btMarks.Text = "(Choose some marks)";

			pbx.Refresh();
		}

		private void doPreviewWork () {
			pbx.Refresh();
		}

		/// <summary>
		/// Resolves the dropped text to a channel panel and appends it; a failed lookup or add is
		/// logged and shown rather than thrown.
		/// </summary>
		private void btChannels_DragDrop (object sender, DragEventArgs e) {
			string dragedString = e.Data.GetData(DataFormats.Text).ToString();
			try {
				linkedChannels.Add(mv.getGPbyName(dragedString));
				refrControls();
				doPreviewWork();
			} catch (Exception ex) {
				mainView.log(ex, "Error while drag&drop", this);
				MessageBox.Show("Error:" + ex.Message);
			}
		}

		/// <summary>
		/// Accepts the drag as a copy only if the dragged text names an existing channel, so drops
		/// of unknown names are refused before DragDrop runs.
		/// </summary>
		private void btChannels_DragEnter (object sender, DragEventArgs e) {
			string dragedString = e.Data.GetData(DataFormats.Text)?.ToString();
			if (mv.getGPbyName(dragedString) != null) {
				e.Effect = DragDropEffects.Copy;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Opens the channel picker pre-filled with the current list; on OK the whole list is
		/// replaced by the selected names, and on cancel it is left unchanged.
		/// </summary>
		private void btChannels_Click (object sender, EventArgs e) {
			selectChannelForm scf = new selectChannelForm();
			scf.regenerateList(linkedChannels);
			if (scf.ShowDialog() == DialogResult.OK) {
				linkedChannels.Clear();
				for (int i = 0; i < scf.lv.SelectedItems.Count; i++) {
					linkedChannels.Add(mv.getGPbyName(scf.lv.SelectedItems[i].Text));
				}
				refrControls();
				doPreviewWork();
			}
		}

		public void doWork () {
		}

		/// <summary>
		/// The same button starts processing or, while running, asks for cancellation; captions are
		/// refreshed afterwards to reflect the new state.
		/// </summary>
		private void btProcess_Click (object sender, EventArgs e) {
			if (!bgw.IsBusy) {
				bgw.RunWorkerAsync();
			} else {
				bgw.CancelAsync();
			}
			refrControls();
		}

		/// <summary>
		/// Loads an initial mark list from a markers form set to the current filter, without
		/// showing that form.
		/// </summary>
		public SVP_Detrend () {
			InitializeComponent();

			selectMarkersForm sm = new selectMarkersForm();
			sm.setFilter(marksFilter);
			marksList = sm.result;

			refrControls();
		}

		/// <summary>
		/// Progress arrives on the UI thread; the value is stored and the preview repainted to
		/// display it.
		/// </summary>
		private void bgw_ProgressChanged (object sender, ProgressChangedEventArgs e) {
			bgwPercentDone = e.ProgressPercentage;
			pbx.Refresh();
		}

		/// <summary>
		/// Paint picks the first matching message in order: no channels, then working with
		/// percentage, then no result, then result available.
		/// </summary>
		private void pbx_Paint (object sender, PaintEventArgs e) {
			if (linkedChannels == null || linkedChannels.Count == 0) {
				e.Graphics.DrawString("Please attach any channels first", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
				return;
			}
			if (bgw.IsBusy) {
				e.Graphics.DrawString("Working " + bgwPercentDone.ToString("00.0") + "%", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
				return;
			}
			if (result == null) {
				e.Graphics.DrawString("No result was achieved", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
				return;
			}
			e.Graphics.DrawString("Result is here!!!", SystemFonts.DefaultFont, Brushes.Black, pbx.Width / 2, pbx.Height / 2, mainView.sfc);
		}

		/// <summary>
		/// Plain pair of doubles; linearRegresion reuses it to return slope in X and intercept in
		/// Y.
		/// </summary>
		public class PointD
		{
			public double X;
			public double Y;
			public PointD (double xv, double yv) {
				X = xv;
				Y = yv;
			}

		}

		/// <summary>
		/// Ordinary least-squares fit of y = kx + q. Example: points (0,1), (1,3), (2,5) give n=3,
		/// sumX=3, sumY=9, sumXY=13, sumXX=5, so k = (39-27)/(15-9) = 2 and q = (45-39)/6 = 1.
		/// </summary>
		public static PointD linearRegresion (PointD[] data) {
			double sumX = 0;
			double sumXY = 0;
			double sumY = 0;
			double sumXX = 0;
			for (int i = 0; i < data.Length; i++) {
				sumXY += data[i].X * data[i].Y;
				sumX += data[i].X;
				sumY += data[i].Y;
				sumXX += data[i].X * data[i].X;
			}
			// Both formulas share the denominator n·sumXX - sumX²; with fewer than two distinct X
			// values it is zero and the double division yields NaN or infinity.
			double k1 = (((double)(data.Length)) * sumXY - sumX * sumY) / (((double)(data.Length)) * sumXX - sumX * sumX);
			double q1 = (sumXX * sumY - sumX * sumXY) / (((double)(data.Length)) * sumXX - sumX * sumX);
			return new PointD(k1, q1);
		}
		/// <summary>
		/// Runs on the worker thread and writes the detrended samples straight into each channel's
		/// data cache.
		/// </summary>
		private void bgw_DoWork (object sender, DoWorkEventArgs e) {
			int[] divPlaces = null;
			// Fixed-number mode makes one boundary per segment; marks mode sizes the array by the
			// mark count.
			if (rbFN.Checked) {
				divPlaces = new int[(int)nudFN.Value];
			} else  {
				if (marksList == null || marksList.Count == 0) return;
				divPlaces = new int[marksList.Count];
			}
			int dataAmount = linkedChannels[0].dataCache[0].data.Count;

			// Boundaries are the end index of each segment. Example: 10 samples in 3 segments give
			// l=3 and boundaries 3, 6, 10, with the last forced to the full length so integer
			// division leaves no tail.
			if (rbFN.Checked) {
				int l = dataAmount / divPlaces.Length;
				for (int i = 0; i < divPlaces.Length; i++) {
					divPlaces[i] = l * (i + 1);
				}
				divPlaces[divPlaces.Length - 1] = dataAmount;
			}
                // Channels are processed in parallel; each iteration writes only its own output
                // array and its own panel's cache.
                Parallel.For(0, linkedChannels.Count, i => {
				graphPanel gp = linkedChannels[i];
				dataCacheLevel dcl = gp.dataCache[gp.currentDataChace];
				float[] newones = new float[dcl.data.Count];

				// Segment j runs from the previous boundary to its own boundary inclusive, so
				// neighbouring segments share one sample. In the example above the segments are
				// [0,3], [3,6] and [6,9].
				for (int j = 0; j < divPlaces.Length; j++) {
					int iStart = 0, iEnd;
					if (j > 0) iStart = divPlaces[j - 1];
					iEnd = divPlaces[j];
					// Clamps the end to this channel's last index, because the boundaries came
					// from the first channel and a boundary can equal the length.
					if (iEnd >= dcl.data.Count) iEnd = dcl.data.Count - 1;

					double y1 = dcl.data[iStart];
					double y2 = dcl.data[iEnd];

					// With regression, y1 and y2 are the fitted values at the segment ends, so the
					// slope below equals the fitted slope. Otherwise it is the chord between the
					// raw end samples.
					if (rbLR.Checked) {
						PointD[] data = new PointD[iEnd - iStart + 1];
						for (int k = iStart; k <= iEnd; k++) {
							int ki = k - iStart;
							data[ki] = new PointD(k, dcl.data[k]);
						}
						PointD res = linearRegresion(data);
						y1 = (((double)iStart) * res.X + res.Y);
						y2 = (((double)iEnd) * res.X + res.Y);
					}
					// Slope per sample; a segment with iEnd equal to iStart divides by zero here.
					double k2 = (y2 - y1) / ((double)(iEnd - iStart));

					// Read before the loop overwrites it: for j>0 this is the value the previous
					// segment left at the shared boundary sample.
					float start = newones[iStart];
					for (int k = iStart; k <= iEnd; k++) {
						// Subtracts slope times the absolute index rather than the offset inside
						// the segment; the constant this adds is removed by the shift that
						// follows.
						float m1 = (float)(dcl.data[k] - k * k2);
						newones[k] = m1;
					}
					// Offsets the whole segment so its first sample equals the previous segment's
					// last, keeping the output continuous. The first segment is not shifted, so
					// sample 0 keeps its original value.
					if (iStart > 0) {
						double o = newones[iStart];
						double diffS = start - o;
						for (int k = iStart; k <= iEnd; k++) {
							newones[k] = (float)(newones[k] + diffS);
						}
					}

				}
				// Cancellation is checked once per channel after its segments are computed; a
				// cancelled channel's cache is left untouched. The return only ends this channel's
				// iteration.
				if (bgw.CancellationPending) return;
				// Either appends a new cache level and makes it current, leaving the source data
				// intact, or overwrites the data of the level that was read.
				if (chbDc.Checked) {
					string descr = "Detrend";
					if (rbLR.Checked) descr += " Lin.Reg. ";
					// The segment count is added to the description only when more than one
					// segment was used.
					if (nudFN.Value > 1) descr += " segs:" + nudFN.Value.ToString();

					gp.dataCache.Add(new dataCacheLevel(descr, newones.ToList()));
					gp.currentDataChace = gp.dataCache.Count - 1;
				} else {
					dcl.data = newones.ToList();
				}
				})
				;
            // Reports 50 percent once per 10000 samples of the first channel, after all channels
            // are done.
            for (int i = 0; i < linkedChannels[0].dataCache[0].data.Count; i++) {
				if (i % 10000 == 0) bgw.ReportProgress(50);
			}
			// Marks that a result exists for the paint handler, then signals the event; this
			// happens even after a cancellation.
			result = new object();
			COMRE.Set();
		}

		/// <summary>
		/// Runs on the UI thread after DoWork ends, whether it ended normally, by cancellation or
		/// by an exception.
		/// </summary>
		private void bgw_RunWorkerCompleted (object sender, RunWorkerCompletedEventArgs e) {
			refrControls();
			mv.rebuiltAndRedrawAll();
			// A DoWork exception is shown and the host form is kept open; otherwise the host form,
			// if any, is closed.
			if (e.Error != null) {
				MessageBox.Show("Error:" + e.Error.GetBaseException().Message);
				return;
			}
			// if we are in a form
			if (ParentForm != null) ParentForm.Close();
		}

		/// <summary>
		/// Marks and the filter are only updated when the dialog is confirmed with OK.
		/// </summary>
		private void btMarks_Click (object sender, EventArgs e) {
			selectMarkersForm sm = new selectMarkersForm();
			sm.setFilter(marksFilter);
			if (sm.ShowDialog() == DialogResult.OK) {
				marksList = sm.result;
				marksFilter = sm.filter;
				refrControls();
			}
		}

		/// <summary>
		/// Application.OpenForms[0] is cast to mainView, so the first open form has to be the main
		/// view.
		/// </summary>
		private void SVP_plugin_v3_Load (object sender, EventArgs e) {
			if (ParentForm != null) {
				mv = (mainView)Application.OpenForms[0];
			}
		}

		private void nudFN_ValueChanged (object sender, EventArgs e) {

		}

		#region Windows modified code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose (bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent () {
			// Default setup: linear regression, a fixed count of 1 segment and a new cache level,
			// so an untouched run detrends each whole channel into a new level.
			this.btChannels = new System.Windows.Forms.Button();
			this.topPanel = new System.Windows.Forms.Panel();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.rbLR = new System.Windows.Forms.RadioButton();
			this.chbBZ = new System.Windows.Forms.CheckBox();
			this.chbDc = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.nudFN = new System.Windows.Forms.NumericUpDown();
			this.rbUM = new System.Windows.Forms.RadioButton();
			this.rbFN = new System.Windows.Forms.RadioButton();
			this.btMarks = new System.Windows.Forms.Button();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.pgb = new System.Windows.Forms.ProgressBar();
			this.btProcess = new System.Windows.Forms.Button();
			this.pbx = new System.Windows.Forms.PictureBox();
			this.bgw = new System.ComponentModel.BackgroundWorker();
			this.topPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudFN)).BeginInit();
			this.bottomPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbx)).BeginInit();
			this.SuspendLayout();
			// 
			// btChannels
			// 
			this.btChannels.AllowDrop = true;
			this.btChannels.Location = new System.Drawing.Point(3, 3);
			this.btChannels.Name = "btChannels";
			this.btChannels.Size = new System.Drawing.Size(313, 54);
			this.btChannels.TabIndex = 15;
			this.btChannels.Text = "(Choose channel)";
			this.btChannels.UseVisualStyleBackColor = true;
			this.btChannels.Click += new System.EventHandler(this.btChannels_Click);
			this.btChannels.DragDrop += new System.Windows.Forms.DragEventHandler(this.btChannels_DragDrop);
			this.btChannels.DragEnter += new System.Windows.Forms.DragEventHandler(this.btChannels_DragEnter);
			// 
			// topPanel
			// 
			this.topPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.topPanel.Controls.Add(this.radioButton2);
			// rbLR and radioButton2 share topPanel and form one exclusive pair; rbFN and rbUM are
			// a separate pair inside groupBox1.
			this.topPanel.Controls.Add(this.rbLR);
			this.topPanel.Controls.Add(this.chbBZ);
			this.topPanel.Controls.Add(this.chbDc);
			this.topPanel.Controls.Add(this.groupBox1);
			this.topPanel.Controls.Add(this.btMarks);
			this.topPanel.Controls.Add(this.btChannels);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(656, 155);
			this.topPanel.TabIndex = 1;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(471, 115);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(154, 17);
			this.radioButton2.TabIndex = 21;
			this.radioButton2.Text = "Use start - end interpolation";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// rbLR
			// 
			this.rbLR.AutoSize = true;
			this.rbLR.Checked = true;
			this.rbLR.Location = new System.Drawing.Point(331, 115);
			this.rbLR.Name = "rbLR";
			this.rbLR.Size = new System.Drawing.Size(123, 17);
			this.rbLR.TabIndex = 20;
			this.rbLR.TabStop = true;
			this.rbLR.Text = "Use linear regression";
			this.rbLR.UseVisualStyleBackColor = true;
			// 
			// chbBZ
			// 
			this.chbBZ.AutoSize = true;
			this.chbBZ.Location = new System.Drawing.Point(471, 87);
			this.chbBZ.Name = "chbBZ";
			this.chbBZ.Size = new System.Drawing.Size(124, 17);
			this.chbBZ.TabIndex = 19;
			this.chbBZ.Text = "Shift baseline to zero";
			this.chbBZ.UseVisualStyleBackColor = true;
			// 
			// chbDc
			// 
			this.chbDc.AutoSize = true;
			this.chbDc.Checked = true;
			this.chbDc.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbDc.Location = new System.Drawing.Point(331, 84);
			this.chbDc.Name = "chbDc";
			this.chbDc.Size = new System.Drawing.Size(134, 17);
			this.chbDc.TabIndex = 18;
			this.chbDc.Text = "Create new datacache";
			this.chbDc.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.nudFN);
			this.groupBox1.Controls.Add(this.rbUM);
			this.groupBox1.Controls.Add(this.rbFN);
			this.groupBox1.Location = new System.Drawing.Point(4, 64);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(312, 81);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Datablocks";
			// 
			// nudFN
			// 
			this.nudFN.Location = new System.Drawing.Point(111, 20);
			// The segment count is limited to 1 to 1,000,000 and starts at 1; the value is
			// truncated to int in DoWork.
			this.nudFN.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.nudFN.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudFN.Name = "nudFN";
			this.nudFN.Size = new System.Drawing.Size(92, 20);
			this.nudFN.TabIndex = 2;
			this.nudFN.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudFN.ValueChanged += new System.EventHandler(this.nudFN_ValueChanged);
			// 
			// rbUM
			// 
			this.rbUM.AutoSize = true;
			// Marks mode and its button start disabled, so in this setup boundaries come from the
			// fixed count.
			this.rbUM.Enabled = false;
			this.rbUM.Location = new System.Drawing.Point(6, 51);
			this.rbUM.Name = "rbUM";
			this.rbUM.Size = new System.Drawing.Size(75, 17);
			this.rbUM.TabIndex = 1;
			this.rbUM.Text = "Use marks";
			this.rbUM.UseVisualStyleBackColor = true;
			// 
			// rbFN
			// 
			this.rbFN.AutoSize = true;
			this.rbFN.Checked = true;
			this.rbFN.Location = new System.Drawing.Point(7, 20);
			this.rbFN.Name = "rbFN";
			this.rbFN.Size = new System.Drawing.Size(97, 17);
			this.rbFN.TabIndex = 0;
			this.rbFN.TabStop = true;
			this.rbFN.Text = "Fixed number : ";
			this.rbFN.UseVisualStyleBackColor = true;
			// 
			// btMarks
			// 
			this.btMarks.Enabled = false;
			this.btMarks.Location = new System.Drawing.Point(322, 3);
			this.btMarks.Name = "btMarks";
			this.btMarks.Size = new System.Drawing.Size(326, 54);
			this.btMarks.TabIndex = 16;
			this.btMarks.Text = "(Choose marks)";
			this.btMarks.UseVisualStyleBackColor = true;
			this.btMarks.Click += new System.EventHandler(this.btMarks_Click);
			// 
			// bottomPanel
			// 
			this.bottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.bottomPanel.Controls.Add(this.pgb);
			this.bottomPanel.Controls.Add(this.btProcess);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 156);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(656, 37);
			this.bottomPanel.TabIndex = 3;
			// 
			// pgb
			// 
			this.pgb.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pgb.Location = new System.Drawing.Point(160, 0);
			this.pgb.Name = "pgb";
			this.pgb.Size = new System.Drawing.Size(494, 35);
			this.pgb.TabIndex = 21;
			// 
			// btProcess
			// 
			this.btProcess.Dock = System.Windows.Forms.DockStyle.Left;
			this.btProcess.Location = new System.Drawing.Point(0, 0);
			this.btProcess.Name = "btProcess";
			this.btProcess.Size = new System.Drawing.Size(160, 35);
			this.btProcess.TabIndex = 20;
			this.btProcess.Text = "Compute";
			this.btProcess.UseVisualStyleBackColor = true;
			this.btProcess.Click += new System.EventHandler(this.btProcess_Click);
			// 
			// pbx
			// 
			this.pbx.BackColor = System.Drawing.Color.White;
			this.pbx.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbx.Location = new System.Drawing.Point(0, 155);
			this.pbx.Name = "pbx";
			this.pbx.Size = new System.Drawing.Size(656, 1);
			this.pbx.TabIndex = 4;
			this.pbx.TabStop = false;
			// The preview box is hidden and one pixel high, so its paint messages are not visible
			// in this layout.
			this.pbx.Visible = false;
			this.pbx.Paint += new System.Windows.Forms.PaintEventHandler(this.pbx_Paint);
			// 
			// bgw
			// 
			this.bgw.WorkerReportsProgress = true;
			this.bgw.WorkerSupportsCancellation = true;
			this.bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_DoWork);
			this.bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgw_ProgressChanged);
			this.bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
			// 
			// SVP_Detrend
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pbx);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.topPanel);
			this.Name = "SVP_Detrend";
			this.Size = new System.Drawing.Size(656, 193);
			this.Load += new System.EventHandler(this.SVP_plugin_v3_Load);
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudFN)).EndInit();
			this.bottomPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbx)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
