/*
 * Boots an ADwin device, loads a compiled process into process slot 1 and lets the user start and
 * stop it while showing two of its parameters. Form1_Load must boot and load first, and only on
 * success does it enable Start. Start runs the process and enables the timer; each tick reads all
 * global parameters and shows parameters 1 and 2 once parameter 10 equals 1. Stop halts the
 * process and the timer. Every handler shares the one ADwinSystem component.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace bas_dmo1
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
  	  private System.Windows.Forms.Panel panel1;
	  private System.Windows.Forms.Label Lmin;
 	  private System.Windows.Forms.Label Lmax;
	  private System.Windows.Forms.TextBox TBmin;
	  private System.Windows.Forms.TextBox TBmax;
	  private System.Windows.Forms.Button BStart;
	  private System.Windows.Forms.Button BStop;
	  private System.Windows.Forms.Button BQuit;
	  private System.Windows.Forms.Label Linfo;
	  private System.Windows.Forms.Timer Timer1;
	  private ADwin.Driver.ADwinSystem aDwinSystem1;
	  private System.ComponentModel.IContainer components;
	  /// <summary>
	  /// Used directly as array indexes because the tick handler fetches the parameters with
	  /// FirstArrayIndex.One, so element 1 is parameter 1.
	  /// </summary>
	  const int INDEX_PAR_MIN = 1;
	  const int INDEX_PAR_MAX = 2;
	  const int INDEX_PAR_10= 10;
	  const string  process = @"C:\ADwin\ADbasic\samples_ADwin\BAS_DMO1.t91";
	  public Form1()
	  {
		  InitializeComponent();
	  }

  	  /// <summary>
	  /// Clean up any resources being used.
	  /// </summary>
	  protected override void Dispose( bool disposing )
	  {
		  if( disposing )
		  {
			  if(components != null)
			  {
				  components.Dispose();
			  }
		  }
		  base.Dispose( disposing );
	  }
  	  #region Windows Form Designer generated code
	  /// <summary>
	  /// Required method for Designer support - do not modify
	  /// the contents of this method with the code editor.
	  /// </summary>
	  private void InitializeComponent()
	  {
		 this.components = new System.ComponentModel.Container();
		 System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
		 this.panel1 = new System.Windows.Forms.Panel();
		 this.TBmax = new System.Windows.Forms.TextBox();
		 this.TBmin = new System.Windows.Forms.TextBox();
		 this.Lmax = new System.Windows.Forms.Label();
		 this.Lmin = new System.Windows.Forms.Label();
		 this.BStart = new System.Windows.Forms.Button();
		 this.BStop = new System.Windows.Forms.Button();
		 this.BQuit = new System.Windows.Forms.Button();
		 this.Linfo = new System.Windows.Forms.Label();
		 this.Timer1 = new System.Windows.Forms.Timer(this.components);
		 this.aDwinSystem1 = new ADwin.Driver.ADwinSystem();
		 this.panel1.SuspendLayout();
		 this.SuspendLayout();
		 // 
		 // panel1
		 // 
		 this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		 this.panel1.Controls.Add(this.TBmax);
		 this.panel1.Controls.Add(this.TBmin);
		 this.panel1.Controls.Add(this.Lmax);
		 this.panel1.Controls.Add(this.Lmin);
		 this.panel1.Location = new System.Drawing.Point(8, 8);
		 this.panel1.Name = "panel1";
		 this.panel1.Size = new System.Drawing.Size(233, 81);
		 this.panel1.TabIndex = 1;

		 // 
		 // TBmax
		 // 
		 this.TBmax.BackColor = System.Drawing.Color.Yellow;
		 this.TBmax.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		 this.TBmax.ForeColor = System.Drawing.Color.Red;
		 this.TBmax.Location = new System.Drawing.Point(135, 32);
		 this.TBmax.Name = "TBmax";
		 this.TBmax.ReadOnly = true;
		 this.TBmax.Size = new System.Drawing.Size(81, 29);
		 this.TBmax.TabIndex = 3;
		 this.TBmax.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
	   // 
	  	 // TBmin
	   	 // 
		 this.TBmin.BackColor = System.Drawing.Color.Yellow;
	 	 this.TBmin.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		 this.TBmin.ForeColor = System.Drawing.Color.Red;
		 this.TBmin.Location = new System.Drawing.Point(11, 32);
		 this.TBmin.Name = "TBmin";
		 this.TBmin.ReadOnly = true;
		 this.TBmin.Size = new System.Drawing.Size(81, 29);
		 this.TBmin.TabIndex = 2;
		 this.TBmin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
	   // 
	   // Lmax
	   //		
	 	 this.Lmax.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		 this.Lmax.Location = new System.Drawing.Point(132, 8);
		 this.Lmax.Name = "Lmax";
		 this.Lmax.Size = new System.Drawing.Size(72, 19);
		 this.Lmax.TabIndex = 1;
		 this.Lmax.Text = "Maxvalue";
		 this.Lmax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
	   // 
	   // Lmin
	   // 
		 this.Lmin.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	 	 this.Lmin.Location = new System.Drawing.Point(8, 8);
		 this.Lmin.Name = "Lmin";
		 this.Lmin.Size = new System.Drawing.Size(71, 19);
		 this.Lmin.TabIndex = 0;
		 this.Lmin.Text = "Minvalue";
		 this.Lmin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
	   // 
	   // BSTart
	   // 
	 	 this.BStart.Enabled = false;
		 this.BStart.Image = ((System.Drawing.Image)(resources.GetObject("BStart.Image")));
		 this.BStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		 this.BStart.Location = new System.Drawing.Point(8, 96);
		 this.BStart.Name = "BStart";
		 this.BStart.Size = new System.Drawing.Size(75, 25);
		 this.BStart.TabIndex = 2;
		 this.BStart.Text = "Start";
		 this.BStart.Click += new System.EventHandler(this.BStart_Click);
	   // 
	   // BStop
	   // 
		 this.BStop.Enabled = false;
		 this.BStop.Image = ((System.Drawing.Image)(resources.GetObject("BStop.Image")));
		 this.BStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
	 	 this.BStop.Location = new System.Drawing.Point(88, 96);
		 this.BStop.Name = "BStop";
		 this.BStop.Size = new System.Drawing.Size(75, 25);
		 this.BStop.TabIndex = 3;
		 this.BStop.Text = "Stop";
		 this.BStop.Click += new System.EventHandler(this.BStop_Click);
	   // 
	   // BQuit
	   //	
		 this.BQuit.Image = ((System.Drawing.Image)(resources.GetObject("BQuit.Image")));
		 this.BQuit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		 this.BQuit.Location = new System.Drawing.Point(168, 96);
		 this.BQuit.Name = "BQuit";
		 this.BQuit.Size = new System.Drawing.Size(75, 25);
		 this.BQuit.TabIndex = 4;
		 this.BQuit.Text = "Quit";
		 this.BQuit.Click += new System.EventHandler(this.BQuit_Click);
	   // 
	   // Linfo
	  // 
		 this.Linfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		 this.Linfo.Location = new System.Drawing.Point(8, 128);
	     this.Linfo.Name = "Linfo";
		 this.Linfo.Size = new System.Drawing.Size(233, 15);
		 this.Linfo.TabIndex = 5;
		 this.Linfo.Text = "Created with C#.Net; .Net Framework 2.0";
	   //
 		 // Timer1
	   // 
		this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
 
 
	   // 
	   // Form1
	   //   
	   this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
	   this.ClientSize = new System.Drawing.Size(251, 146);
	   this.Controls.Add(this.Linfo);
	     this.Controls.Add(this.BQuit);
	     this.Controls.Add(this.BStop);
	     this.Controls.Add(this.BStart);
	     this.Controls.Add(this.panel1);
	     this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	     this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
	     this.Name = "Form1";
	     this.Text = "ADwin - Bas_dmo1 - V1.0";
	     this.Load += new System.EventHandler(this.Form1_Load);
	     this.panel1.ResumeLayout(false);
	     this.panel1.PerformLayout();
	     this.ResumeLayout(false);
 
      }
		#endregion
	  /// <summary>
	  /// The main entry point for the application.
	  /// </summary>
  	  [STAThread]
	  static void Main()
	  {

		  Application.Run(new Form1());
	  }

		private void BStart_Click(object sender, System.EventArgs e)
		{

			// The buttons are toggled before the call, so if Start throws, Start stays disabled
			// and only Stop or Quit remain usable.
			BStop.Enabled = true;
			BStart.Enabled = false;
			try
			{
				aDwinSystem1.Processes[1].Start();
				// Polling begins only after Start succeeded.
				Timer1.Enabled = true;
				Linfo.ForeColor = Color.Black;
				Linfo.Text = "Process started succesfully";
			}
			catch (ADwin.Driver.ADwinSystemException ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{

			aDwinSystem1.DeviceNumber = 1;
			try
			{
				// Boot has to come before Load. A failure in either skips the line that enables
				// Start.
				aDwinSystem1.Boot(ADwin.Driver.ProcessorType.ProcessorT9);

				aDwinSystem1.Processes[1].Load(process);
				Linfo.ForeColor = Color.Black;
				Linfo.Text = "Boot and load process successfully";
				BStart.Enabled = true;

			}
				
			catch (ADwin.Driver.ADwinSystemException ex)
			{
				Linfo.ForeColor = Color.Red;
				Linfo.Text = " Boot ADwin System failed!";

				MessageBox.Show(ex.Message);
			}
		}

		private void BStop_Click(object sender, System.EventArgs e)
		{

			BStop.Enabled = false;
			BStart.Enabled = true;
			try
			{
				aDwinSystem1.Processes[1].Stop();

				Linfo.ForeColor = Color.Black;
				Linfo.Text = "Process stopped succesfully";
			}
			catch (ADwin.Driver.ADwinSystemException ex)
			{
				MessageBox.Show(ex.Message);
			}
			// Runs after the try/catch, so the timer is disabled even when Stop throws.
			Timer1.Enabled = false;
		}

		private void BQuit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void Timer1_Tick(object sender, System.EventArgs e)
		{

			int[] param;
			try
			{
				param = aDwinSystem1.Pars.GetAsArray(ADwin.Driver.FirstArrayIndex.One);
				// Parameter 10 equal to 1 acts as a gate. While it holds any other value, the text
				// boxes keep their last shown numbers.
				if (param[INDEX_PAR_10]==1)
				{
					TBmin.Text= param[INDEX_PAR_MIN].ToString();
					TBmax.Text= param[INDEX_PAR_MAX].ToString();
				}
			}
			catch (ADwin.Driver.ADwinSystemException ex)
			{
				// The timer is stopped before the modal message box, so later ticks cannot keep
				// raising further error dialogs.
				Timer1.Enabled = false;
				MessageBox.Show(ex.Message);
			}

		}
	}
}
