using JalreLix.Common;
using JalreLix.Utils;
using System;
using System.Diagnostics;
using System.Threading;

namespace JalreLix.Threads
{
	/// <summary>
	/// Closes task manager and every process whose name appears as a key or a value in
	/// GlobalData.Process, polling every 100 ms on a background thread until Stop is called.
	/// </summary>
	public  class KillProcessThread
	{
		private bool runStatus = false;

		private Thread tThread = null;

		/// <summary>
		/// runStatus must be set before the thread starts, or the loop condition would be false on
		/// its first check and the thread would exit at once.
		/// </summary>
		public void Start()
		{
			this.runStatus = true;
			this.Run();
		}

		public void Stop()
		{
			this.runStatus = false;
			if (this.tThread != null)
			{
				this.tThread.Interrupt();
			}
		}
		private void Run()
		{
			this.tThread = new Thread(new ThreadStart(() =>
				{
					while (this.runStatus)
					{
					

						// Any failure in one pass, such as a process that has already exited or
						// cannot be killed, is logged and the loop continues with the next pass.
						try
						{
                            Thread.Sleep(100);
                            Process[] processlist = Process.GetProcesses();
                            foreach (Process theProcess in processlist)
							{
                                // ProcessName has no ".exe" extension, so the comparison is
                                // against the bare name.
                                if (theProcess.ProcessName == "taskmgr")
                                {
                                    theProcess.Kill();
                                    theProcess.Dispose();
                                }
								else if (GlobalData.Process.ContainsKey(theProcess.ProcessName) || GlobalData.Process.ContainsValue(theProcess.ProcessName))
								{
									theProcess.Kill();
									theProcess.Dispose();                            //释放进程资源                         
								}
							}
						}
						catch (Exception ex)
						{
							LogHelper.Error(LogHelper.GetExceptionTrace(ex));
						}
					}
				}));
			// A background thread does not keep the application alive once the forms close.
			this.tThread.IsBackground = true;
			this.tThread.Start();
      
          
        }
        public void Dispose()
        {
            this.Stop();
        }
	}
}
