// Stand-in for the measurement device and its .NET driver, which can't be had here; written
// from Form1's calls alone. The global parameters Par_1 to Par_80 are read from the environment
// variable ADWIN_PARS ("n=value" items split by spaces or commas, e.g. "1=3 2=17 10=1"); while
// ADWIN_OFFLINE is set and not empty the device doesn't answer and every call throws.
using System;
using System.ComponentModel;

namespace ADwin.Driver
{
	public enum ProcessorType { ProcessorT9 }

	public enum FirstArrayIndex { One = 1 }

	public class ADwinSystemException : Exception
	{
		public ADwinSystemException(string message) : base(message)
		{
		}
	}

	public class ADwinSystem : Component
	{
		const int PAR_COUNT = 80;
		bool booted;

		public ADwinSystem()
		{
			Processes = new Process[11];
			for (int i = 0; i < Processes.Length; i++)
				Processes[i] = new Process(this, i);
			Pars = new GlobalParameters(this);
		}

		public int DeviceNumber { get; set; }
		public Process[] Processes { get; private set; }
		public GlobalParameters Pars { get; private set; }

		public void Boot(ProcessorType processor)
		{
			CheckAnswers();
			booted = true;
		}

		internal void CheckBooted()
		{
			CheckAnswers();
			if (!booted)
				throw new ADwinSystemException("Device " + DeviceNumber + " is not booted.");
		}

		void CheckAnswers()
		{
			if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ADWIN_OFFLINE")))
				throw new ADwinSystemException("Device " + DeviceNumber + " doesn't answer.");
		}

		public class Process
		{
			readonly ADwinSystem system;
			readonly int number;
			string file;

			internal Process(ADwinSystem system, int number)
			{
				this.system = system;
				this.number = number;
			}

			// The process file is built for the device's processor and lives on the device's PC:
			// its path is recorded, not opened.
			public void Load(string path)
			{
				system.CheckBooted();
				file = path;
			}

			public void Start()
			{
				CheckLoaded();
			}

			public void Stop()
			{
				CheckLoaded();
			}

			void CheckLoaded()
			{
				system.CheckBooted();
				if (file == null)
					throw new ADwinSystemException("Process " + number + " has nothing loaded.");
			}
		}

		public class GlobalParameters
		{
			readonly ADwinSystem system;

			internal GlobalParameters(ADwinSystem system)
			{
				this.system = system;
			}

			// Par_n stands at index n - 1 + first; a parameter ADWIN_PARS doesn't name is 0.
			public int[] GetAsArray(FirstArrayIndex first)
			{
				system.CheckBooted();
				int[] pars = new int[PAR_COUNT + (int)first];
				string given = Environment.GetEnvironmentVariable("ADWIN_PARS") ?? "";
				foreach (string item in given.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] pair = item.Split('=');
					pars[int.Parse(pair[0]) - 1 + (int)first] = int.Parse(pair[1]);
				}
				return pars;
			}
		}
	}
}
