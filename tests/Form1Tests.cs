/*
 * xUnit tests that show Form1, press its buttons through private fields read by reflection, and
 * check its label, button states and polling timer. What the device answers comes from the
 * ADWIN_PARS and ADWIN_OFFLINE environment variables, which tests set before or between steps and
 * Dispose deletes again. A 50 ms timer closes any message box the form opens, and polling tests
 * pump the message loop so the form's timer can tick.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace bas_dmo1.Tests
{
	// Drives Form1 as Main shows it, against the device stand-in fed by ADWIN_PARS and ADWIN_OFFLINE.
	public class Form1Tests : IDisposable
	{
		readonly Form1 form = new Form1();
		readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
		int messageBoxes;

		// Closes and counts every message box the form brings up, so that none blocks the run.
		public Form1Tests()
		{
			// A message box's modal loop still dispatches this timer's ticks. Each tick closes one
			// form and returns at once, which also ends the enumeration before the closed form
			// leaves OpenForms.
			closer.Tick += delegate
			{
				foreach (Form other in Application.OpenForms)
					if (other != form)
					{
						messageBoxes++;
						other.Close();
						return;
					}
			};
			closer.Start();
		}

		public void Dispose()
		{
			closer.Dispose();
			form.Dispose();
			// Setting a variable to null deletes it for the whole process.
			Environment.SetEnvironmentVariable("ADWIN_PARS", null);
			Environment.SetEnvironmentVariable("ADWIN_OFFLINE", null);
		}

		T Field<T>(string name)
		{
			// If Form1 has no private instance field with this name, GetField returns null and the
			// call throws.
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		void Click(string button)
		{
			Field<Button>(button).PerformClick();
		}

		static void Pump(int milliseconds)
		{
			// Pump(500) runs about fifty DoEvents rounds, so Timer1 gets to tick on this thread.
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		void GoOffline()
		{
			Environment.SetEnvironmentVariable("ADWIN_OFFLINE", "1");
		}

		[Fact]
		public void StartUpBootsAndLoads()
		{
			form.Show();
			Assert.Equal("Boot and load process successfully", Field<Label>("Linfo").Text);
			Assert.True(Field<Button>("BStart").Enabled);
			Assert.False(Field<Button>("BStop").Enabled);
		}

		[Fact]
		public void StartUpWithDeviceOfflineFails()
		{
			GoOffline();
			form.Show();
			Assert.NotEqual(0, messageBoxes);
			Assert.Equal(" Boot ADwin System failed!", Field<Label>("Linfo").Text);
			Assert.Equal(Color.Red, Field<Label>("Linfo").ForeColor);
			Assert.False(Field<Button>("BStart").Enabled);
		}

		[Fact]
		public void StartRunsProcessAndPolling()
		{
			form.Show();
			Click("BStart");
			Assert.True(Field<Button>("BStop").Enabled);
			Assert.False(Field<Button>("BStart").Enabled);
			Assert.True(Field<System.Windows.Forms.Timer>("Timer1").Enabled);
			Assert.Equal("Process started succesfully", Field<Label>("Linfo").Text);
		}

		[Fact]
		public void StartWithDeviceOfflineKeepsPollingOff()
		{
			form.Show();
			// Going offline after Show lets boot and load succeed, so only the start fails.
			GoOffline();
			Click("BStart");
			Assert.NotEqual(0, messageBoxes);
			Assert.False(Field<Button>("BStart").Enabled);
			Assert.False(Field<System.Windows.Forms.Timer>("Timer1").Enabled);
		}

		[Fact]
		public void PollingShowsMinAndMaxOnlyWhilePar10IsOne()
		{
			// This sets Par_1 to 3, Par_2 to 17 and Par_10 to 1.
			Environment.SetEnvironmentVariable("ADWIN_PARS", "1=3 2=17 10=1");
			form.Show();
			Click("BStart");
			Pump(500);
			Assert.Equal("3", Field<TextBox>("TBmin").Text);
			Assert.Equal("17", Field<TextBox>("TBmax").Text);

			// With Par_10 at 0, the boxes must keep the earlier 3 and 17.
			Environment.SetEnvironmentVariable("ADWIN_PARS", "1=5,2=9,10=0");
			Pump(500);
			Assert.Equal("3", Field<TextBox>("TBmin").Text);
			Assert.Equal("17", Field<TextBox>("TBmax").Text);

			GoOffline();
			Pump(500);
			// Exactly one box means polling stopped after its first failed read.
			Assert.Equal(1, messageBoxes);
			Assert.False(Field<System.Windows.Forms.Timer>("Timer1").Enabled);
		}

		[Fact]
		public void StopHaltsProcessAndPolling()
		{
			form.Show();
			Click("BStart");
			Click("BStop");
			Assert.True(Field<Button>("BStart").Enabled);
			Assert.False(Field<Button>("BStop").Enabled);
			Assert.False(Field<System.Windows.Forms.Timer>("Timer1").Enabled);
			Assert.Equal("Process stopped succesfully", Field<Label>("Linfo").Text);
		}

		[Fact]
		public void StopWithDeviceOfflineStillEndsPolling()
		{
			form.Show();
			Click("BStart");
			GoOffline();
			Click("BStop");
			Assert.NotEqual(0, messageBoxes);
			Assert.False(Field<System.Windows.Forms.Timer>("Timer1").Enabled);
		}

		[Fact]
		public void QuitClosesTheForm()
		{
			form.Show();
			Click("BQuit");
			Assert.True(form.IsDisposed);
		}
	}
}
